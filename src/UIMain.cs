/*
 * Drives the main screen. Awake wires its buttons once and shows the rewarded-ad countdown. Each
 * enable resets the filter panel, flushes queued announcements and starts two delayed coroutines,
 * which OnDisable stops. The static instance is set in Awake and cleared in OnDestroy, and
 * OnEnable reads it, so it relies on Awake running first on the same object. Chat and ad events
 * are registered in Awake, undone in OnDestroy and routed through OnEvent, while BindCrew updates
 * the crew widget from a tank's crew proficiency.
 */
using UnityEngine;
using System.Collections;
using Message;
using DataWrapper;
using DortaLix;

public class UIMain : MonoBehaviour
{
    #region

    [Header("buttons")]
    public GameObject btn_mail;
    public GameObject battleHistroyBtn;
    public GameObject openFittler;
    public GameObject fillterPanel;
    public UILabel lableOpenState;

    [Header("坦克属性")]
    public Transform tankStatistic;

    [Header("坦克补给")]
	public GameObject goTankSupply;

    [Header("成员技能")]
    public UILabel crewLabel;
    public UISprite crewIcon;
    public GameObject crewBtn;
    public GameObject updateTankBtn;
    public UIObjectMap map;

    #endregion

    public static UIMain instance;
    public bool isShow;
    public UISprite tankInfoOutBtn;
    public UISprite tankInfoEnterBtn;
    public TweenPosition tankInfoTP;
    private GameObject tankgo;
    public GameObject headPosition;
    public GameObject ads;
    public UILabel adsText;
    /// <summary>
    /// The running countdown, kept so RefreshAds can stop it before starting another.
    /// </summary>
    Action timer;
    Coroutine discountCo;

    void Awake()
    {
        Reg();
        instance = this;
        // The filter panel starts closed: its tween is stopped and the panel is placed at the
        // tween's start position, with the state label showing the closed text.
        var twp = instance.fillterPanel.GetComponent<TweenPosition>();
        twp.enabled = false;
        twp.transform.localPosition = twp.from;
        instance.lableOpenState.text = Common.Localized("关闭");
        RedPointManager.Trigger(RedPointModule.openBox, TaskManager.canOpenBox);

        UIEventListener.Get(crewBtn).onClick = (go) =>
            {
                var percent = CrewManager.GetCrew(Player.instance.currentSelectedTank.id).GetProficencyPercent();
                // Only a crew at exactly full proficiency opens the skill screen; anything below
                // that opens training.
                if (percent == 1f)
                {
                    SystemLoader.LoadScenerio(EScenario.crewSkill);
                }
                else
                {
                    SystemLoader.LoadScenerio(EScenario.crewProficiency);
                }
            };

        UIEventListener.Get(updateTankBtn).onClick = onTankUpdateClick;
        UIEventListener.Get(btn_mail).onClick = (go) =>
            {
                MailManager.SendMailListReq();
            };
        UIEventListener.Get(battleHistroyBtn).onClick = (go) =>
            {
                SystemLoader.LoadScenerio(EScenario.battleHistroy);
            };

        UIEventListener.Get(tankInfoOutBtn.gameObject).onClick = (go) =>
            {
                tankInfoTP.Toggle();
                tankInfoOutBtn.gameObject.SetActive(false);
            };
        UIEventListener.Get(tankInfoEnterBtn.gameObject).onClick = (go) =>
            {
                tankInfoTP.Toggle();
                tankInfoOutBtn.gameObject.SetActive(true);
            };
        UIEventListener.Get(ads).onClick = (go) =>
            {
                SDKManager.LogEvent("ads_click");
                UnityAds.ShowRewardedAd();
            };
        RefreshAds();
    }

    public void RefreshAds()
    {
        // Remaining seconds are the reminder time minus the server's current time; a negative
        // value means no countdown is pending.
        if ((int)(SysEnv.remindTime - SysEnv.logicSrvTime) >= 0)
        {
            adsText.text = string.Format("{0}s", (int)(SysEnv.remindTime - SysEnv.logicSrvTime));
            // Stops the previous countdown before a new one replaces it.
            if (this.timer != null)
            {
                Singleton<Timer>.Instance.Stop(this.timer);
            }
            // The remaining seconds become the repeat count: reminder 1000 and server time 970
            // give 30, shown first as "30s". Each tick redraws the label from the SysEnv values
            // current at that moment.
            timer = new ActionRepeat((int)(SysEnv.remindTime - SysEnv.logicSrvTime),
                new Action[]
                {
                    new ActionDelay(1f, new Action.Func(() =>
                    {
                        adsText.text = string.Format("{0}s", (SysEnv.remindTime - SysEnv.logicSrvTime));
                        // Once the reminder time is reset to zero, the label switches to the coin
                        // reward, 400 per rewardgold unit.
                        if (SysEnv.remindTime == 0)
                        {
                            adsText.text = string.Format("+{0} Coins", SysEnv.rewardgold * 400);
                        }
                    }))
                });
            Singleton<Timer>.Instance.Run(timer);
        }
        else if (SysEnv.times > 0)
        {
            // Reached when no countdown is pending and views remain: rewardgold 2 shows "+800
            // Coins".
            adsText.text = string.Format("+{0} Coins", SysEnv.rewardgold * 400);
        }
        else
        {
            adsText.text = string.Format(Common.Localized("已经领完"));
        }
    }

    void UpdateUnreadChat()
    {
        int unread = FriendChatModel.unreadTotal;
    }
    private void onTankUpdateClick(GameObject go)
    {
        UIPlayerBasicProp.OnViewTankDetail(1, Player.instance.currentSelectedTank.tankId);
    }

    /// <summary>
    /// Handles the events registered in Reg: chat updates the unread count, and ads redraw the ad
    /// label.
    /// </summary>
    void OnEvent(GameEventType ev, object[] args)
    {
        switch (ev)
        {
            case GameEventType.FriendChat:
                UpdateUnreadChat();
                break;
            case GameEventType.ADS:
                RefreshAds();
                break;
        }
    }

    void Reg()
    {
        Singleton<EventManager>.Instance.Reg(GameEventType.FriendChat, OnEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.ADS, OnEvent);
    }

    void UnReg()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.FriendChat, OnEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.ADS, OnEvent);
    }

    void OnDestroy()
    {
        UnReg();
        instance = null;
    }

    void OnEnable()
    {
        // Same reset as in Awake, so the filter panel is closed each time the screen reappears.
        var twp = instance.fillterPanel.GetComponent<TweenPosition>();
        twp.enabled = false;
        twp.transform.localPosition = twp.from;
        instance.lableOpenState.text = Common.Localized("关闭");
        UpdateUnreadChat();
        if (MessageRoll.instance != null)
            MessageRoll.instance.gameObject.SetActive(true);
        // Queued announcements are shown as rolling messages and the queue is then emptied, so
        // each one is shown once.
        for (int i = 0; i < GlobalMessageHandle.affichMsgs.Count; i++)
        {
            UIMessageBox.ShowRoll(Common.Localized(GlobalMessageHandle.affichMsgs[i]));
        }
        GlobalMessageHandle.affichMsgs.Clear();
        BattleResultModel.ShowHistory();

        UIPlayerBasicProp.setBackBtn(false);
        tankInfoOutBtn.gameObject.SetActive(false);
        RedPointManager.Trigger(RedPointModule.ads, UnityAds.CanGetReward());
        // Both coroutine handles are kept so OnDisable can stop them if the screen hides early.
        discountCo = StartCoroutine(ShowDiscount());
        coroutine = StartCoroutine(PopWindow());
    }
    /// <summary>
    /// The static flags last for the whole app run across main screen instances; the instance flags
    /// below start false whenever a new main screen is created.
    /// </summary>
    public static bool task_autoPoped;
    public static bool autoPoped;
    public bool task_poped;
    public bool box_poped;
    private Coroutine coroutine;
    /// <summary>
    /// Pops at most one window, and none during a guide or while the screen is touched. The
    /// seven-day activity comes first, once per run. Tasks come next, if they were never
    /// auto-opened or a task is complete and not yet shown, since &amp;&amp; binds tighter than ||.
    /// The box screen comes last. Each waits 6 s and rechecks the guide.
    /// </summary>
    IEnumerator PopWindow()
    {
        if (!UIGuideManager.guiding && Input.touchCount == 0)
        {
            UIOpenBox.GetInfo();
            if (!autoPoped && ActivityManager.SevenDayLoginAvailable())
            {
                yield return new WaitForSeconds(6f);
                if (!UIGuideManager.guiding)
                {
                    SystemLoader.LoadScenerio(EScenario.activitySevenDay);
                    autoPoped = true;
                }
            }
            else if (!task_autoPoped || TaskManager.HasTaskComplete() && !task_poped)
            {
                yield return new WaitForSeconds(6f);
                if (!UIGuideManager.guiding)
                {
                    // Setting both flags stops the task screen from popping again, both in this
                    // run and for this instance.
                    task_autoPoped = true;
                    SystemLoader.LoadScenerio(EScenario.task);
                    task_poped = true;
                }
            }
            else if (TaskManager.canOpenBox && !box_poped)
            {
                yield return new WaitForSeconds(6f);
                if (!UIGuideManager.guiding)
                {
                    SystemLoader.LoadScenerio(EScenario.boxInfoOpen);
                    box_poped = true;
                }
            }
        }
    }
    IEnumerator ShowDiscount()
    {
        yield return new WaitForSeconds(1f);
        UIGoldTankDiscount.Check();
    }

    void OnDisable()
    {
        // Stops the discount check if its one-second delay has not finished.
        if (discountCo != null)
        {
            StopCoroutine(discountCo);
        }
        if (UIWareHouseTankCamera.instance != null)
            UIWareHouseTankCamera.instance.enabled = false;
        if (MessageRoll.instance != null)
            MessageRoll.instance.gameObject.SetActive(false);

        UIPlayerBasicProp.setBackBtn(true);
        // Stops a pending pop-up so it cannot open after the main screen hides.
        if (coroutine != null)
            StopCoroutine(coroutine);
    }

    /// <summary>
    /// Shows either the crew's training percentage or, once the crew is fully trained, the skill
    /// icon for the tank's type, and sets the matching tank states.
    /// </summary>
    public void BindCrew(PlayerTank tank)
    {
        var tankid = tank.tankId;
        var crew = CrewManager.GetCrew(tankid);
        var percent = crew.GetProficencyPercent();
        if (percent < 1f)
        {
            crewLabel.alpha = 1;
            // F0 rounds to a whole number: 0.456 shows "46%".
            crewLabel.text = string.Format("{0:F0}%", percent * 100);
            crewIcon.alpha = 0;
            tank.SetState(PlayerTank.State.crewTrained, false);
            tank.SetState(PlayerTank.State.crewNotTrained, true);
            return;
        }
        tank.SetState(PlayerTank.State.crewTrained, true);
        tank.SetState(PlayerTank.State.crewNotTrained, false);
        crewLabel.alpha = 0;
        crewIcon.alpha = 1;
        var data = tank.GetData();
        // Tank types 1 to 3 pick the player's light, main battle or heavy skill; other types keep
        // the previous icon.
        switch (data.Type)
        {

            case 1://轻型坦克
                crewIcon.spriteName = CrewSkillManager.GetSkillIconName(Player.instance.baseInfo.lightSkill);
                break;
            case 2://主战坦克
                crewIcon.spriteName = CrewSkillManager.GetSkillIconName(Player.instance.baseInfo.middleSkill);
                break;
            case 3://重型坦克
                crewIcon.spriteName = CrewSkillManager.GetSkillIconName(Player.instance.baseInfo.heavySkill);

                break;
        }
    }
}

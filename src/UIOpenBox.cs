/*
 * Drives a panel of three container slots, each with a countdown. The remaining seconds per slot
 * live in static fields, which UIOpenBoxItem also reads when a slot's open button is clicked. On
 * enable the panel asks the server for the box state, unless a reply has already arrived. It then
 * learns of replies through two EventManager events. Once the first reply is applied, Update
 * counts the timers down about ten times a second and redraws labels and button states. Time spent
 * while the panel was disabled is subtracted on the next enable, using the timestamp taken in
 * OnDisable.
 */
using UnityEngine;
using DataWrapper;
using System;
using DortaLix;
public class UIOpenBox : MonoBehaviour
{
    public UIGrid grid;
    const int ID_MAX_ITEM = 3;
    public UILabel lblItem1;
    public UILabel lblItem2;
    public UILabel lblItem3;

    public UILabel lblNum1;
    public UILabel lblNum2;
    public UILabel lblNum3;

    public UILabel lblOpenCaption1;
    public UILabel lblOpenCaption2;
    public UILabel lblOpenCaption3;

    public UISprite btnItem1;
    public UISprite btnItem2;
    public UISprite btnItem3;

    public UILabel btnLabel1;
    public UILabel btnLabel2;
    public UILabel btnLabel3;
    public GameObject rewardInfo;
    public GameObject rewardRsp;

    /// <summary>
    /// Remaining seconds before each slot opens without gold. They are static, so they survive the
    /// panel being disabled. A value at or below zero means the slot is ready, and Update keeps
    /// pushing it below zero.
    /// </summary>
    public static float time1 = 0;
    public static float time2 = 0;
    public static float time3 = 0;
    /// <summary>
    /// Free opens left for slot 1, as last reported by TaskManager. CheckState clamps it to zero
    /// before showing it in lblNum1.
    /// </summary>
    public static int openCount = 0;
    /// <summary>
    /// Set once the first box-info reply has been applied. Until then, OnEnable asks again and
    /// Update does nothing, so the timers do not tick from their default zero.
    /// </summary>
    private static bool bMsgBack = false;
    public static bool isReadyOpen1 = false;
    public static bool isReadyOpen2 = false;
    public static bool isReadyOpen3 = false;
    /// <summary>
    /// Collects frame time so the countdown and redraw run at most about every 0.1 s instead of
    /// every frame.
    /// </summary>
    private float timeFlag = 0;

    /// <summary>
    /// Stamp from Common.DateTimeToStamp taken when the panel is hidden. OnEnable subtracts the gap
    /// directly from the timers. Zero means there is no pending gap.
    /// </summary>
    public static int LastOnDisableTime=0;
    void Start()
    {
        // Draws labels and button states from the current static values before any reply arrives.
        UpdateLabel();
        CheckState();
    }

    void Awake()
    {
        Debug.Log("UIOpenBox Aware:" + openCount);
        rewardRsp.SetActive(false);
        rewardInfo.SetActive(false);
    }

    void OnEnable()
    {
        // Only asks while no reply has arrived yet. Later enables rely on the static timers plus
        // the gap correction below.
        if (!bMsgBack) GetInfo();

        // Registered here and removed in OnDisable, so a hidden panel does not react to box
        // events.
        Singleton<EventManager>.Instance.Reg(GameEventType.TASK_UpdateBoxInfo, OnEvent);
        Singleton<EventManager>.Instance.Reg(GameEventType.TASK_UpdateBoxReward, OnEvent);
        if(Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
        }

        // Catches the timers up for the time the panel was hidden, because Update does not run
        // while it is disabled. Example: time2 = 120 and a gap of 50 gives 70, while a gap of 200
        // clamps it to 0. A zero or negative gap leaves every timer unchanged.
        if (LastOnDisableTime > 0)
        {
            int currTime = Common.DateTimeToStamp(System.DateTime.Now);
            int deltaSec = currTime - LastOnDisableTime;
            if (deltaSec > 0)
            {
                // Timers already at or below zero are left alone, so ready slots stay ready.
                if (time1 > 0)
                {
                    time1 = (deltaSec > time1) ? 0 : time1 - deltaSec;
                }
                if (time2 > 0)
                {
                    time2 = (deltaSec > time2) ? 0 : time2 - deltaSec;
                }
                if (time3 > 0)
                {
                    time3 = (deltaSec > time3) ? 0 : time3 - deltaSec;
                }
            }
            // Cleared so the same gap is not subtracted again on a later enable.
            LastOnDisableTime = 0;
        }
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.TASK_UpdateBoxInfo, OnEvent);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TASK_UpdateBoxReward, OnEvent);
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
        LastOnDisableTime = Common.DateTimeToStamp(System.DateTime.Now);

    }
    void OnDestroy()
    {
    }
    /// <summary>
    /// Static, so it can be called without an instance. It sends a ContainerOpenReq with type 0,
    /// unlike the slot numbers UIOpenBoxItem sends when opening. The loading indicator shown here
    /// is hidden in OnEvent.
    /// </summary>
    public static void GetInfo()
    {
        Common.ShowLoading();
        Message.ContainerOpenReq req = new Message.ContainerOpenReq();
        req.type = ((byte)0);
        Common.SendNewProto(req);
    }

    void OnEvent(GameEventType e, object[] args)
    {
        // Either registered event ends the wait, so loading is hidden before the event is told
        // apart.
        Common.HideLoading();
        if (e == GameEventType.TASK_UpdateBoxInfo)
        {
            // The state is read back from TaskManager rather than from the event arguments.
            UpdateBoxInfo(TaskManager.GetContainerInfo());
        }
        else if (e == GameEventType.TASK_UpdateBoxReward)
        {
            if (rewardRsp)
            {
                rewardRsp.SetActive(true);
            }
        }
    }
    //更新已打开次数及倒计时
    void UpdateBoxInfo(TaskManager.ContainerInfo timeInfo)
    {
        // Copies the count and the three timers into the statics, with the timers re-read from
        // TaskManager. It then redraws and sets bMsgBack, which lets Update start counting down.
        openCount = timeInfo.count;
        time1 = TaskManager.GetContainerInfo().time1;
        time2 = TaskManager.GetContainerInfo().time2;
        time3 = TaskManager.GetContainerInfo().time3;
        UpdateLabel();
        bMsgBack = true;
    }
    void UpdateLabel()
    {
        // Slot 1 shows its free-open count. Slots 2 and 3 show their gold price from
        // SysEnv.parameters, drawn red when goldNew is below it. Example: price 50 with goldNew 30
        // is red, and goldNew 50 is white. Convert.ToInt32 throws if the price is not an integer
        // string.
        lblNum1.text = TaskManager.GetContainerInfo().count.ToString();

        lblNum2.text = SysEnv.parameters["ContainerOpenType2Price"];
        if (DataWrapper.Player.instance.goldNew < Convert.ToInt32(SysEnv.parameters["ContainerOpenType2Price"]))
        {
            lblNum2.color = Color.red;
        }
        else
        {
            lblNum2.color = Color.white;
        }

        lblNum3.text = SysEnv.parameters["ContainerOpenType3Price"];
        if (DataWrapper.Player.instance.goldNew < Convert.ToInt32(SysEnv.parameters["ContainerOpenType3Price"]))
        {
            lblNum3.color = Color.red;
        }
        else
        {
            lblNum3.color = Color.white;
        }

        // Countdown text is written only while a timer is positive; at zero, CheckState sets these
        // labels instead. With no free opens left, slot 1 shows a fixed localized text and an
        // empty caption instead of a countdown.
        if (time1 > 0)
        {
            if (openCount > 0)
            {
                lblItem1.text = parseTimeSeconds((int)time1, 0);
            }
            else
            {
                lblItem1.text = Common.Localized("不可用");
                lblOpenCaption1.text = string.Empty;
            }

        }

        if (time2 > 0)
        {
            lblItem2.text = parseTimeSeconds((int)time2, 0);
        }

        if (time3 > 0)
        {
            lblItem3.text = parseTimeSeconds((int)time3, 0);
        }
    }

    /// <summary>
    /// Picks the largest unit that fits in t seconds and appends a localized unit suffix after each
    /// number. Type 0 keeps seconds; any other type drops them in the day and hour forms. Under an
    /// hour, seconds are shown either way. Example: 90061 gives 1 day 1 hour 1 minute 1 second,
    /// 3725 gives 1 hour 2 minutes 5 seconds, and 45 gives 45 seconds.
    /// </summary>
    public string parseTimeSeconds(int t,int type)
    {
        string timeStr = "";
        if (t >= 24 * 3600)
        {
            int day = Convert.ToInt16(t / (24 * 3600));
            int hour = Convert.ToInt16((t % (24 * 3600)) / (3600));
            int minute = Convert.ToInt16((t % (24 * 3600) % 3600) / 60);
            int second = Convert.ToInt16((t % (24 * 3600) % 3600) % 60);
            if (type == 0)
            {
                timeStr = day + Common.Localized("天") + " " + hour + Common.Localized("时") + " " + minute + Common.Localized("分") + " " + second + Common.Localized("秒");
            }
            else
            {
                timeStr = day + Common.Localized("天") + " " + hour + Common.Localized("时") + " " + minute + Common.Localized("分");
            }

        }
        else
        {
            if (t >= 3600)
            {
                int hour = Convert.ToInt16((t) / (3600));
                int minute = Convert.ToInt16((t % 3600) / 60);
                int second = Convert.ToInt16((t % 3600) % 60);
                if (type == 0)
                {
                    timeStr = hour + Common.Localized("时") + " " + minute + Common.Localized("分") + " " + second + Common.Localized("秒");
                }
                else
                {
                    timeStr = hour + Common.Localized("时") + " " + minute + Common.Localized("分");
                }
            }
            else
            {
                if (t >= 60)
                {
                    int minute = Convert.ToInt16((t ) / 60);
                    int second = Convert.ToInt16((t % 60));
                    timeStr = minute + Common.Localized("分") + " " + second + Common.Localized("秒");
                }
                else
                {
                    int second = Convert.ToInt16(t);
                    timeStr = second + Common.Localized("秒");
                }
                
            }

        }
        return timeStr;
    }
    void Update()
    {
        // No countdown until the first reply has set the timers.
        if (!bMsgBack) return;
        timeFlag += Time.deltaTime;
        // Subtracts the whole accumulated time, not a fixed 0.1, so the countdown follows real
        // time even when frames are slow.
        if (timeFlag >= 0.1)
        {
            time1 -= timeFlag;
            time2 -= timeFlag;
            time3 -= timeFlag;
            UpdateLabel();
            CheckState();
            timeFlag = 0;
        }
    }

    //检查状态：1、是否可开启,
    void CheckState()
    {
        // Slot 1 needs both an elapsed timer and free opens left. Without opens, the button is
        // darkened and its collider turned off so clicks do nothing; otherwise it is tinted and
        // clickable. While its timer runs, it is always unclickable.
        if (time1 <= 0)
        {
            NGUITools.SetActive(lblOpenCaption1.gameObject, false);

            if (openCount <= 0)
            {
                lblItem1.text = Common.Localized("不可用");
                btnItem1.color = Color.black;
                openCount = 0;
                btnItem1.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                lblItem1.text = Common.Localized("可用!");
                btnItem1.color = new Color(0, 255, 255);
                btnItem1.GetComponent<BoxCollider>().enabled = true;
            }

            lblNum1.text = openCount.ToString();
            isReadyOpen1 = true;
        }
        else
        {
            NGUITools.SetActive(lblOpenCaption1.gameObject, true);
            btnItem1.color = Color.black;
            btnItem1.GetComponent<BoxCollider>().enabled = false;
        }

        // Slots 2 and 3 stay clickable whatever their timer. When ready, the price and caption are
        // hidden and the button gets one localized text. While counting down, the price shows and
        // the button gets another, matching UIOpenBoxItem, which asks for gold in that case.
        if (time2 <= 0)
        {
            isReadyOpen2 = true;
            lblItem2.text = Common.Localized("可用!");
            btnLabel2.text = Common.Localized("打开");
            NGUITools.SetActive(lblNum2.gameObject, false);
            NGUITools.SetActive(lblOpenCaption2.gameObject, false);
            isReadyOpen2 = true;
        }
        else
        {
            NGUITools.SetActive(lblNum2.gameObject, true);
            NGUITools.SetActive(lblOpenCaption2.gameObject, true);
            btnLabel2.text = Common.Localized("购买");
        }

        if (time3 <= 0)
        {
            isReadyOpen3 = true;
            NGUITools.SetActive(lblNum3.gameObject, false);
            NGUITools.SetActive(lblOpenCaption3.gameObject, false);
            btnLabel3.text = Common.Localized("打开");
            lblItem3.text = Common.Localized("可用!");
            isReadyOpen3 = true;
        }
        else
        {
            NGUITools.SetActive(lblNum3.gameObject, true);
            NGUITools.SetActive(lblOpenCaption3.gameObject, true);
            btnLabel3.text = Common.Localized("购买");
        }
    }
}

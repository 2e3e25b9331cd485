/*
 * Drives the player's top bar: currency labels, name with clan tag, VIP time, buttons and a timed
 * guide hint. The first instance to wake becomes the static instance; only it wires button
 * handlers and event registrations, and static helpers act through it. Resource-change events
 * animate the matching label through PlayerBasicEffect, and tank events refresh the battle button.
 * A tank detail view kept in a static field is created on first use, hidden when the bar is
 * disabled and destroyed with the live bar.
 */
using DortaLix;
using Message;
using UnityEngine;


public class UIPlayerBasicProp : MonoBehaviour
{


    public GameObject battleBtn;
    public UILabel battleLabel;
    public GameObject shopBtn;
    public UILabel gexpLabel;
    public UILabel coinLabel;
    public UILabel goldLabel;
    public GameObject gexpPanel;
    public GameObject coinPanel;
    public GameObject goldPanel;
    public GameObject vipAddPanel;
    public UILabel vipTime;
    public UILabel playerName;

    public GameObject menuBtn;
    public GameObject menuUI;

    public GameObject settingBtn;
    public GameObject backBtn;
	public ReturnCallback returnCallback;
    public static UIPlayerBasicProp instance;
    public UISprite m_wifi;
    public TweenPosition TweenPosition;
    public bool isShow = false;

    public delegate void ReturnCallback();

    /// <summary>
    /// Shared across instances, created by OnViewTankDetail and destroyed only by the live bar.
    /// </summary>
    protected static GameObject tankgo;
    protected static GameObject devsellgo;
    public GameObject headPosition;

    public static bool preBackBtnState = false;

    public GameObject guide;
    /// <summary>
    /// Seconds the guide hint waits after the last refresh before it may appear.
    /// </summary>
    private float timeGap = 5;
    private float timeStart = 0;

    public virtual void Awake()
    {
        // A second copy returns here before registering anything, leaving the live instance's
        // handlers and events as they are.
        if (instance != null)
        {
            return;
        }
        instance = this;
        UIEventListener.Get(battleBtn).onClick = OnBattleBtnClick;
        UIEventListener.Get(shopBtn).onClick = OnClickShop;
        UIEventListener.Get(vipTime.gameObject).onClick = OnVipAddClick;
        UIEventListener.Get(settingBtn).onClick = OnSettingBtnClick;
        UIEventListener.Get(backBtn).onClick = OnClickReturn;
        UIEventListener.Get(gexpPanel.gameObject).onClick = OnGExpHandler;
        UIEventListener.Get(coinPanel.gameObject).onClick = OnCoinHandler;
        UIEventListener.Get(goldPanel.gameObject).onClick = OnGoldHandler;

        UIEventListener.Get(menuBtn.gameObject).onClick = OnMenuBtnClick;

        // These registrations are undone in OnDestroy, which only the live instance reaches.
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.ResourceChange, OnPlayerChange);
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.ChangeSelectBattleTankSuccess, OnTankInfoUpdate);
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.TankInfoUpdateRsp, OnTankInfoUpdate);
        _Refresh();
    }


    public virtual void OnEnable()
    {
        // Re-evaluated on each enable, since the current scenario and room membership may differ
        // from when the bar was last shown.
        SetBattleBtnInfo();
    }


    public virtual void OnDisable()
    {
        if (tankgo != null)
        {
            tankgo.SetActive(false);
        }
    }

    protected virtual void OnDestroy()
    {
        // An inert copy (see Awake) leaves the live bar, its events and its tank view alone.
        if (instance != this)
        {
            return;
        }
        DestroyObject(tankgo);
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ResourceChange, OnPlayerChange);
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.ChangeSelectBattleTankSuccess, OnTankInfoUpdate);
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.TankInfoUpdateRsp, OnTankInfoUpdate);
        instance = null;

        tankgo = null;
    }

    public void Move()
    {
        // Move plays the position tween backward and MoveBack plays it forward; without a tween
        // both do nothing.
        if (TweenPosition != null)
        {
            TweenPosition.PlayReverse();
            TweenPosition.ResetToBeginning();
        }
    }

    public void MoveBack()
    {
        if (TweenPosition != null)
        {
            TweenPosition.PlayForward();
            TweenPosition.ResetToBeginning();
        }
    }

    public void SetReturnCallback(ReturnCallback func)
    {
        returnCallback = func;
        backBtn.SetActive(true);
    }

    public void OnClickReturn(GameObject go)
    {
        if (returnCallback != null)
        {
            returnCallback();
            // Cleared after use, so a second click falls back to the previous scenario.
            returnCallback = null;
        }
        else
        {
           SystemLoader.LoadPrevScenerio();
        }
    }



    /// 进入战斗

    protected void OnBattleBtnClick(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.battleMode);
    }


    protected void OnSettingBtnClick(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.setting);
    }

    protected void OnMenuBtnClick(GameObject go)
    {
        menuUI.SetActive(!menuUI.activeSelf);
        // The 180-degree turn flips the button with each toggle, so its orientation mirrors
        // whether the menu is open.
        menuBtn.transform.Rotate(0,0,180);
    }

    public static void ShowMenu()
    {
        // Acting only when the state actually changes keeps the button rotation in step with the
        // menu.
        if(instance != null && !instance.menuUI.activeSelf)
        {
            instance.menuUI.SetActive(true);
            instance.menuBtn.transform.Rotate(0,0,180);
        }
    }

    public static void HideMenu()
    {
        if (instance != null && instance.menuUI.activeSelf)
        {
            instance.menuUI.SetActive(false);
            instance.menuBtn.transform.Rotate(0,0,180);
        }
    }

    /// 商店处理
    protected void OnClickShop(GameObject go)
    {
        // Page numbers pick the tab. The shop button opens shop page 0, coin opens resource
        // exchange page 0, global experience page 1, gold shop page 2 and VIP time shop page 3.
        SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=0"));
    }

    protected void OnCoinHandler(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.player_change_res, new Parameters("page=0"));
    }

    protected void OnGExpHandler(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.player_change_res, new Parameters("page=1"));
    }

    protected void OnGoldHandler(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=2"));
    }

    protected void OnVipAddClick(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=3"));
    }


    protected virtual void OnPlayerChange(GameEventType e, params object[] args)
    {
        // args[0] is the resource type and args[1] the signed change. Both are unboxed directly,
        // so any other payload types throw.
        uint resourceType = (uint)args[0];
        int dif = (int)args[1];
        effectHandler(resourceType, dif);
    }

    private void effectHandler(uint type, int dif)
    {
        // Types 1 to 3 map to the gold, coin and global experience labels with the player's new
        // totals. Types 4 and 5, and any other value, change nothing.
        switch (type)
        {
            case 1:
                addEffect(goldLabel, dif, DataWrapper.Player.instance.goldNew);
                break;
            case 2:
                addEffect(coinLabel, dif, DataWrapper.Player.instance.coinNew);
                break;
            case 3:
                addEffect(gexpLabel, dif, DataWrapper.Player.instance.globalexp);
                break;
            case 4://道具
                break;
            case 5://坦克等级
                break;
        }
    }

    //执行widget效果.
    public void addEffect(UILabel obj, int dif, uint currentvalue)
    {
        // Sounds play only for gains; a loss or zero still updates the label through the effect
        // below.
        if (obj != null && dif > 0)
        {
            if (obj == this.goldLabel)
            {
                AudioController.Play("ui_coin");
            }
            if (obj == this.coinLabel)
            {
                AudioController.Play("ui_yinbi");
            }
            if (obj == this.gexpLabel)
            {
                AudioController.Play("ui_global");
            }
        }



        if (obj != null)
        {
            PlayerBasicEffect basicEffect = obj.gameObject.GetComponent<PlayerBasicEffect>();

            // A label already animating keeps its effect and only receives the new value.
            // Otherwise a new effect is attached and fades the label to it.
            if (null == basicEffect)
            {
                basicEffect = obj.gameObject.AddComponent<PlayerBasicEffect>();
                basicEffect.setValue(obj, currentvalue);
            }
            else
            {
                basicEffect.setValue(obj, currentvalue);
            }
        }
    }


    public static void Refresh()
    {
        if (instance != null)
        {
            instance._Refresh();
        }
    }

    public void _Refresh()
    {
        if (DataWrapper.Player.instance.VIP.isVip())
        {
            vipAddPanel.gameObject.SetActive(false);
            vipTime.text = Common.Localized("高级账号时间：") + Common.GetVIPTime();
        }
        else
        {
            vipAddPanel.gameObject.SetActive(true);
            vipTime.text = string.Empty;
        }

        this.gexpLabel.text = DataWrapper.Player.instance.globalexp.ToString();
        this.coinLabel.text = DataWrapper.Player.instance.coinNew.ToString();
        this.goldLabel.text = DataWrapper.Player.instance.goldNew.ToString();
        clanInfo();

        // Restarting the timer keeps the guide hint hidden for another timeGap seconds after each
        // refresh.
        timeStart = Time.time;
    }

    private void clanInfo()
    {
        if (!DataProxy.Get<ClansInfoModel>().exsit)
        {
            playerName.text = DataWrapper.Player.instance.name.ToString();
        }
        else
        {
            PlayerClanBaseInfoRsp clanInfo = DataProxy.Get<ClansInfoModel>().baseInfo;
            // The clan tag is wrapped in NGUI color markup, so a tag ABC shows as a colored [ABC]
            // before the name.
            playerName.text = string.Format("[FFC600FF][{0}][-]{1}", clanInfo.shortName, DataWrapper.Player.instance.name.ToString());
        }
    }

    public static void setBackBtn(bool flag)
    {
        if (instance != null)
        {
            // Showing back swaps out the settings button and closes the menu; hiding back does the
            // reverse and opens it.
            preBackBtnState = flag;
            instance.backBtn.SetActive(flag);
            instance.settingBtn.SetActive(!flag);

            if(flag)
            {
                HideMenu();
            }
            else
            {
                ShowMenu();
            }
        }
    }

	public void OnTankInfoUpdate(GameEventType e, params object[] args)
	{
		// Only the two tank events go on; any other event type is ignored.
		switch(e)
		{
		case GameEventType.TankInfoUpdateRsp:
		case GameEventType.ChangeSelectBattleTankSuccess:
			break;
		default:
			return;
		}
		if(DataWrapper.Player.instance.currentSelectedTank == null)
		{
			return;
		}
		SetBattleBtnInfo();
	}


    public void SetBattleBtnInfo()
    {
        // On the PVP room, mode selection and battle mode screens, the battle button is hidden
        // whatever the tank.
        switch (SystemLoader.targetScenario)
        {
            case EScenario.pvp_room:
            case EScenario.pvp_mode_select:
            case EScenario.battleMode:
                battleBtn.SetActive(false);
                break;
            default:
				// Hidden when the selected tank's state is 1; with no tank selected it stays as it is.
				if (DataWrapper.Player.instance.currentSelectedTank != null)
					battleBtn.SetActive(DataWrapper.Player.instance.currentSelectedTank.detail.State != 1);
                break;
        }

        // In a room the button becomes "return to room". Assigning onClick replaces the previous
        // handler rather than adding a second one.
        if (RoomModel.Instance.isInRoom(SysEnv.userID))
        {
            battleLabel.text = Common.Localized("返回房间");
            UIEventListener.Get(battleBtn).onClick = OnClickBackRoom;
        }
        else
        {
            battleLabel.text = Common.Localized("开始战斗");
            UIEventListener.Get(battleBtn).onClick = OnBattleBtnClick;
        }
    }

    private void OnClickBackRoom(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.pvp_room);
    }
#region 坦克详细信息

    public static void OnViewTankDetail(int type, int tankid)
    {
        // Needs a live bar, since the view lives in the bar's static field and is removed with it.
        if (UIPlayerBasicProp.instance == null)
        {
            return;
        }
        // The type and tank id are stored before the view is created or re-shown.
        TankEquipDevSell.preLoadType = type;
        TankEquipDevSell.tankID = tankid;
        string path = "UI/TankEquip/TankEquipDevSell";
        // Created once and reused; later calls only reactivate it. A null result from
        // GenerateResource stops here.
        if (tankgo == null)
        {
            tankgo = Common.GenerateResource(path, ObjectState.State.Normal);
            Common.AddToUI(tankgo);
        }

        if (tankgo == null)
        {
            return;
        }
        tankgo.SetActive(true);
    }
#endregion


    void Update()
    {
        // The hint shows while the max tank level is below 5, no guide runs, the main scenario is
        // current and more than timeGap seconds have passed. After a refresh at 10 s, it appears
        // from just after 15 s.
        bool b = DataWrapper.Player.instance.currentMaxTankLevel < 5 && !UIGuideManager.guiding && SystemLoader.currentScenario == EScenario.main && (timeGap + timeStart) < Time.time;
        guide.gameObject.SetActive(b);
    }
}

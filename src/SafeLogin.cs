/*
 * Runs the account login. BeginLogin sends PlayerLoginReq and hooks handlers for nine server
 * replies; each reply advances a shared counter through OnRecvProto and adds a delayed
 * progress-bar step. When the ninth reply arrives the handlers are removed. A login test run then
 * starts over; otherwise Login waits a second and sends the player to the battle server, the guide
 * battle or the lobby. The battle-server reply handler is assigned rather than added, and
 * UnRegister hands that slot back to RoomHandle.OnBattleServerInfo.
 */
using System.Collections;
using System.Collections.Generic;
using Message;
using RakNet;
using UnityEngine;

public class SafeLogin : Singleton<SafeLogin>
{
    /// <summary>
    /// Replies received in this attempt; 9 is the number of handlers Register installs, one per
    /// reply type.
    /// </summary>
    int protoRecved = 0;
    /// <summary>
    /// 开始连接帐号服务
    /// </summary>
    public void BeginLogin()
    {
        Debug.Log("开始登陆");
        if (SystemLoader.Instance.loginTest)
        {
            UIStart.instance.progress.fillAmount = 0f;
            UIStart.instance.progress.transform.FindChild("Label").GetComponent<UILabel>().text = string.Empty;
        }
        // Both counters are reset because a login test run calls BeginLogin again after all nine
        // replies arrive. A retry after a time-out drops the first attempt's handlers first, so
        // that each reply is counted once.
        protoRecved = 0;
        count = 0;
        UnRegister();
        Register();

        Message.PlayerLoginReq p = new Message.PlayerLoginReq();
        p.userid = (int)SysEnv.userID;
        p.channelID = (int)Common.IPSERVER_CHANNE_ID;
        p.protoVersion = 6;
        p.token = SysEnv.toKenStr;

        Common.SendNewProto(p, true, true, 136u);
        UIStart.instance.m_frameStart.SetActive(false);
    }

    //注册登录数据回调
    void Register()
    {
        Debug.Log("<color=#ff3300>[login info] </color> Register");
        Proto.delegate_PlayerRecordInfoRsp += OnRecvPlayerRecordInfo;
        Proto.delegate_PlayerDetailInfoRsp += OnPlayerDetailInfo;
        Proto.delegate_TankDetailInfoListRsp += OnRecvTankDetail;
        Proto.delegate_ChangeBattleTankRsp += OnRecvChangeBattleTank;
        Proto.delegate_DailyTaskListRsp += OnDailyTaskList;
        Proto.delegate_PilotSkillListRsp += OnSkillList;
        Proto.delegate_PlayerClanBaseInfoRsp += OnRecvClanBaseInfo;
        Proto.delegate_TankDevListRsp += OnRecvActivedTankIDRsp;
        // Assigned, not added: during login this handler replaces whatever handled the
        // battle-server reply before.
        Proto.delegate_RoomConnBattleInfoRsp = OnBattleServerInfo;
    }

    void OnRecvClanBaseInfo(Message.PlayerClanBaseInfoRsp p)
    {
        OnRecvProto("加载军团");
    }


    void UnRegister()
    {
        Debug.Log("<color=#ff3300>[login info] </color> UnRegister");
        Proto.delegate_PlayerRecordInfoRsp -= OnRecvPlayerRecordInfo;
        Proto.delegate_PlayerDetailInfoRsp -= OnPlayerDetailInfo;
        Proto.delegate_TankDetailInfoListRsp -= OnRecvTankDetail;
        Proto.delegate_ChangeBattleTankRsp -= OnRecvChangeBattleTank;
        Proto.delegate_DailyTaskListRsp -= OnDailyTaskList;
        Proto.delegate_PilotSkillListRsp -= OnSkillList;
        Proto.delegate_PlayerClanBaseInfoRsp -= OnRecvClanBaseInfo;
        Proto.delegate_RoomConnBattleInfoRsp = RoomHandle.OnBattleServerInfo;
        Proto.delegate_TankDevListRsp -= OnRecvActivedTankIDRsp;
    }

    /// <summary>
    /// The counter, the first-reply UI setup and the progress steps advance only while
    /// UIStart.instance exists.
    /// </summary>
    void OnRecvProto(string name)
    {
        if (!ReferenceEquals(UIStart.instance, null))
        {
            // On the first reply, the name input panel is hidden and the progress bar is shown
            // empty.
            if (protoRecved == 0)
            {
                GameObject tmp = UIManager.Instance.currentUI;
                if (tmp)
                {
                    UIStart tmp1 = tmp.GetComponent<UIStart>();
                    if (tmp1)
                        tmp1.HideInputNamePanel();
                }
                UIStart.instance.progress.gameObject.SetActive(true);
                UIStart.instance.progress.fillAmount = 0;
            }

            name = Common.Localized(name);
            protoRecved++;
            // Each step is delayed 0.1 s per reply received so far, so labels appear in arrival
            // order; the fourth reply's label shows after 0.4 s.
            UIStart.instance.StartCoroutine(Show(name, protoRecved * 0.1f));
        }

        Debug.LogFormat("<color=#ff3300>[login info] </color>{0}{1}", name, protoRecved);

        // All nine replies are in; unregistering also restores the room handler for the
        // battle-server reply.
        if (protoRecved == 9)
        {
            UnRegister();
            if (SystemLoader.Instance.loginTest)
            {
                BeginLogin();
            }
            else
            {
                if (!ReferenceEquals(UIStart.instance, null))
                {
                    UIStart.instance.StartCoroutine(Login());
                }
            }
        }
    }

    IEnumerator Login()
    {

        // The ninth progress step is delayed 0.9 s, so this one-second wait lets the bar reach 9/9
        // before the next screen is chosen.
        yield return new WaitForSeconds(1f);

        // The login is answered: the start screen's time-out is over (the lobby destroys that screen, a battle
        // entered from here keeps it).
        UIStart.instance.resetHandler();

        // The player is in the game: the SDK's own start (the store, for purchases) runs now.
        SDKManager.EnterGame();

        // A nonzero instanceID comes from OnBattleServerInfo. The guide flags are cleared so that
        // no guide battle starts, and the client joins that battle server.
        if (SysEnv.instanceID != 0)//服务器分配服务器战斗
        {
            if (SysEnv.firstBattleGuide)
                SysEnv.firstBattleGuide = false;

            if (SysEnv.battleGuide)
                SysEnv.battleGuide = false;

            BattleServerInfoHandle.Init(SysEnv.battleServerIP, SysEnv.instanceID);

        }
        else //指导战
        {
            // The guide battle needs both the flag and BattleGuideManager.CanGuide; if either is
            // missing, the player goes to the lobby.
            if (SysEnv.battleGuide)
            {
                if (BattleGuideManager.CanGuide())
                {
                    BattleGuideManager.LoadBattle();
                }
                else
                {
                    LoginMain();
                }
            }
            else
            {
                LoginMain();
            }
        }


        BattleResultModel.LoadBattleResultData();

    }


    /// <summary>
    /// Lobby path: hides the start screen's create UI and the loading indicator, then runs
    /// SystemLoader.OnLogin on the SystemLoader instance.
    /// </summary>
    void LoginMain()
    {
        if (UIStart.instance)
        {
            UIStart.instance.SetCreateDisVis();
        }
        Common.HideLoading();
        SystemLoader.Instance.StartCoroutine(SystemLoader.OnLogin());
        SysEnv.isToKenEnterGame = false;
    }


    /// <summary>
    /// Progress steps actually shown. It is kept apart from protoRecved because Show runs after a
    /// delay, and BeginLogin resets it.
    /// </summary>
    private int count = 0;
    IEnumerator Show(string name, float t)
    {
        yield return new WaitForSeconds(t);
        count++;
        // The fill grows by one ninth per shown step; for example, 3 steps give about 0.333.
        UIStart.instance.progress.fillAmount = count / 9f;
        UIStart.instance.progress.transform.FindChild("Label").GetComponent<UILabel>().text = name;
    }

    void OnSkillList(Message.PilotSkillListRsp p)
    {
        OnRecvProto("加载技能");
    }

    void OnDailyTaskList(Message.DailyTaskListRsp p)
    {
        OnRecvProto("加载任务");
    }

    //接收服务器分配的房间号
    void OnBattleServerInfo(Message.RoomConnBattleInfoRsp p)
    {
        // Stored for Login, which reads instanceID to choose the battle-server path.
        SysEnv.instanceID = p.instanceID;
        SysEnv.battleServerIP = p.ip.ToString();
        OnRecvProto("登陆完成，进入游戏");
    }

    void OnRecvActivedTankIDRsp(Message.TankDevListRsp p)
    {
        OnRecvProto("加载研发车辆");
    }

    void OnRecvPlayerRecordInfo(Message.PlayerRecordInfoRsp p)
    {
        OnRecvProto("加载玩家记录");
    }

    void OnPlayerDetailInfo(Message.PlayerDetailInfoRsp p)
    {
        // The account record fills the lobby's player data; later changes come as ResourceChangeRsp.
        DataWrapper.Player player = DataWrapper.Player.instance;
        player.baseInfo = p.baseInfo;
        player.name = p.baseInfo.name.ToString();
        player.goldNew = (uint)p.baseInfo.gold;
        player.coinNew = (uint)p.baseInfo.coin;
        player.globalexp = (uint)p.baseInfo.gExp;
        player.VIP.vipTime = p.baseInfo.vip;
        player.parking = p.baseInfo.parking;
        // The guide steps done so far: 0 (a new player) turns on the battle guide that Login starts.
        UIGuideManager.SetGuideMaskNum(p.baseInfo.guide);
        // The server's clock at this moment: SysEnv.logicSrvTime counts on from it by the local clock.
        SysEnv.logicSrvStartTime = (uint)p.time;
        SysEnv.logicClientStartTime = Common.DateTimeToStamp(System.DateTime.Now);
        OnRecvProto("加载玩家信息");
    }

    void OnRecvTankDetail(Message.TankDetailInfoListRsp p)
    {
        // The highest table level among the listed tanks and the sum of their DevExp go to the SDK
        // loggers. For example, levels 2 and 5 with DevExp 100 and 40 report level 5 and 140; an
        // empty list reports 0 and 0.
        uint maxLv = 0;
        int tempExp = 0;

        for (int i = 0; i < p.Tanks.Count; i++)
        {
            uint tempLv = Table.Tank.Get((uint)p.Tanks[i].id).Level;
            if (tempLv > maxLv)
            {
                maxLv = tempLv;
            }
            tempExp += p.Tanks[i].DevExp;
        }
        SDKManager.LogPlayerLV((int)maxLv);
        SDKAdjust.LogExp(tempExp);
        OnRecvProto("加载坦克列表");
    }

    void OnRecvChangeBattleTank(Message.ChangeBattleTankRsp p)
    {
        OnRecvProto("加载出战坦克");
    }
}

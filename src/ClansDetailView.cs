/*
 * Shows one clan's page. A left column holds the name, tag, icon, notice and membership, and two
 * tabs hold the clan detail (points, rank and a weekly reward bar) and the member list. OnInit
 * picks the clan id, sends a detail request and registers for four events. The ClansDetailRsp
 * event then drives OnSelectPage, which refreshes the left column, the role-based buttons and the
 * chosen tab from the detail data held in ClansInfoModel. Start wires the buttons and starts a
 * repeating timer that rewrites the countdown to the first day of next month; OnExit unregisters
 * the events and OnDestroy stops that timer.
 */
using UnityEngine;
using System.Linq;
using Message;
using DortaLix;
using ProtoBuf;

public class ClansDetailView : UIController
{
    public UILabel clansName;
    public UILabel clansShortName;
    public UILabel clansIntroduction;
    public UILabel memberCount;
    public UILabel applyType;
    public UISprite pic;
    public UISprite icon;
    public uint uid;
    public int clanID;
    public string iconPrefix = "icon_";

    /// <summary>
    /// Stops the countdown action started in Start; the action is kept in the timer field so this
    /// call can reach the same instance.
    /// </summary>
    void OnDestroy()
    {
        Timer.Instance.Stop(timer);
    }

    [Header("settings")]
    public GameObject managerBtn;
    public GameObject settingBtn;
    public GameObject applylistBtn;
    public GameObject quitBtn;
    public GameObject applyBtn;
    public UILabel applyText;
    public GameObject selfPoint;
    public UILabel weekPoint;
    public UILabel totalPoint;

    void Start()
    {
        // The three settings buttons open the same clansSettings scenario and differ only in the
        // page parameter: 1, 2 or 3.
        UIEventListener.Get(managerBtn).onClick = (GameObject go) => { SystemLoader.LoadScenerio(EScenario.clansSettings, new Parameters("page = 1")); };
        UIEventListener.Get(settingBtn).onClick = (GameObject go) => { SystemLoader.LoadScenerio(EScenario.clansSettings, new Parameters("page = 2")); };
        UIEventListener.Get(applylistBtn).onClick = (GameObject go) => { SystemLoader.LoadScenerio(EScenario.clansSettings, new Parameters("page = 3")); };

        UIEventListener.Get(quitBtn).onClick = OnQuit;
        UIEventListener.Get(applyBtn).onClick = OnSendApplyMsg;

        #region reward
        UIEventListener.Get(iconReward.gameObject).onClick = OnClickReward;
        
        UIEventListener.Get(closeReward.gameObject).onClick = OnCloseReward;
        // The reward panel starts hidden and is opened only through OnClickReward.
        rewardPanel.gameObject.SetActive(false);
        #endregion

        // Shows the countdown at once, and the repeating action refreshes it after each delay of
        // 60. dateStamp must already hold the target set in OnInit; the remaining value is
        // dateStamp minus the server logic time.
        leftTime.text = Common.GetVIPTime(dateStamp - (int)SysEnv.logicSrvTime);
        timer = new ActionRepeat(new Action[] 
        {
            new ActionDelay(60, ()=>
            {
               leftTime.text = Common.GetVIPTime(dateStamp - (int)SysEnv.logicSrvTime);
            }),
        });
        Timer.Instance.Run(timer);
    }

    #region reward
    public GameObject rewardPanel;
    public GameObject closeReward;
    public ClansRewardItemView rewardItem;
    public UIGrid rewardGrid;
    public GameObject[] process;
    public UILabel processLabel;

    private void OnCloseReward(GameObject go)
    {
        rewardPanel.gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills rewardGrid with one ClansRewardItemView per row of the weekly reward table. This view
    /// is passed as each item's parent so the items can share rewardSelect.
    /// </summary>
    public void RefreshReward()
    { 
        UIController.Refresh<ClansRewardItemView, Table.ClansWeekReward>(rewardGrid, Table.ClansWeekReward.datas.Values, rewardItem, this);
    }

    /// <summary>
    /// Draws the weekly progress bar with one sprite per tier in process: full for tiers reached,
    /// empty for later ones, and a partial fill for the tier in progress. For example, with 5
    /// segments, GetCanRewardCount 2, score 150, and tier scores 100 for id 2 and 200 for id 3:
    /// segments 0 and 1 are full, 3 and 4 are empty, segment 2 gets (150-100)/(200-100) = 0.5, and
    /// the label reads 150/200.
    /// </summary>
    public void RefreshRewardInfo()
    {
        ClansInfoModel model = DataProxy.Get<ClansInfoModel>();
        int rewardCount = model.GetCanRewardCount();
        for (int i = 0; i < rewardCount; i++)
        {
            process[i].gameObject.GetComponent<UISprite>().fillAmount = 1;
        }
        // Starts one past rewardCount because that segment gets its partial fill in the branch
        // below.
        for (int i = rewardCount + 1; i < process.Length; i++)
        {
            process[i].gameObject.GetComponent<UISprite>().fillAmount = 0;
        }
        if (rewardCount < process.Length)
        {
            uint nextID = (uint)(rewardCount + 1);
            uint preId = (uint)rewardCount;
            // When no tier is reached yet, preId is 0; if the table has no row 0, progress is
            // measured from zero as score divided by the first tier's score.
            if (Table.ClansWeekReward.datas.ContainsKey(preId))
            {
                process[rewardCount].gameObject.GetComponent<UISprite>().fillAmount = (model.detailInfo.score - Table.ClansWeekReward.Get(preId).Score) / (float)(Table.ClansWeekReward.Get(nextID).Score - Table.ClansWeekReward.Get(preId).Score);
            }
            else
            {
                process[rewardCount].gameObject.GetComponent<UISprite>().fillAmount = (model.detailInfo.score) / (float)(Table.ClansWeekReward.Get(nextID).Score);
            }
            processLabel.text = string.Format("{0}/{1}", model.detailInfo.score, Table.ClansWeekReward.Get((uint)(rewardCount + 1)).Score);
        }
        else
        {
            // With every tier reached, the label compares the score with the target of the highest
            // tier, found through GetMaxID.
            processLabel.text = string.Format("{0}/{1}", model.detailInfo.score, Table.ClansWeekReward.Get(Table.ClansWeekReward.GetMaxID()).Score);
        }
    }

    public UILabel totalPoint1;
    public UILabel clansName1;
    public UILabel clansShortName1;
    public UISprite rankSprite;
    public UISprite pic1;
    public UILabel leftTime;

    private void OnClickReward(GameObject go)
    {
        //身上没军团的话 是不会有军团奖励的
        if ((DataProxy.Get<ClansInfoModel>().exsit && DataProxy.Get<ClansInfoModel>().self != null))
        {
            rewardPanel.gameObject.SetActive(true);
            // Same grid fill as RefreshReward, repeated each time the panel opens so the claim
            // states shown are current.
            UIController.Refresh<ClansRewardItemView, Table.ClansWeekReward>(rewardGrid, Table.ClansWeekReward.datas.Values, rewardItem, this);
        }
    }
    /// <summary>
    /// Shared by the reward items: each ClansRewardItemView hides the highlight stored here before
    /// storing its own, so only one tier is highlighted at a time.
    /// </summary>
    public GameObject rewardSelect;
    #endregion
    /// <summary>
    /// Requests to join the clan shown (detailInfo.id), then switches the button text to the
    /// applied state and disables the button so this view cannot send the request twice.
    /// </summary>
    private void OnSendApplyMsg(GameObject go)
    {
        ClansApplyJoinReqRsp msg = new ClansApplyJoinReqRsp();
        msg.id = DataProxy.Get<ClansInfoModel>().detailInfo.id;
        Common.SendNewProto(msg, true,
            false, 254u);
        applyText.text = Common.Localized("已经申请");
        applyBtn.GetComponent<UIButton>().isEnabled = false;
    }

    private void OnQuit(GameObject go)
    {
        // ClansQuitReq is sent only after the player confirms in an OK/Cancel box.
        UIMessageBox.Show(Common.Localized("是否确认退出军团"), ()=>
        {
            ClansQuitReq msg = new ClansQuitReq();
            Common.SendNewProto(msg, true,
            false, 254u);
        }, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK_AND_CANCEL);
    }
    /// <summary>
    /// Unregisters the same four events OnInit registers; both lists must change together, or this
    /// view keeps receiving events after it exits.
    /// </summary>
    public override void OnExit()
    {
        EventManager.Instance.UnReg(GameEventType.ClansDetailRsp,this);
        EventManager.Instance.UnReg(GameEventType.ClansModifyHeadRsp, this);
        EventManager.Instance.UnReg(GameEventType.ClansGetReward, this);
        EventManager.Instance.UnReg(GameEventType.FriendsUpdate, this);
        
    }

    /// <summary>
    /// With no parameters, the view shows the player's own clan from baseInfo. Otherwise it reads a
    /// clanID entry, and int.Parse throws if that value is not an integer.
    /// </summary>
    public override void OnInit(Parameters param)
    {
        if (param == null || param.isEmpty())
        {
            clanID = DataProxy.Get<ClansInfoModel>().baseInfo.clanID;
        }
        else
        {
            clanID = int.Parse(param["clanID"]);
        }
        // The loading overlay covers the wait for ClansDetailRsp, whose event then fills the page
        // through OnEvent.
        Common.ShowLoading(10);
        ClansDetailReq msg = new ClansDetailReq();
        msg.id = clanID;
        Common.SendNewProto(msg, true,
            false, 254u);

        // Countdown target: the first day of the next month in local time, built as this month's
        // first day plus one month, so month 12 rolls over into month 1 of the next year.
        System.DateTime now = System.DateTime.Now;
        System.DateTime nextMothFirstDay = new System.DateTime(now.Year, now.Month, 1).AddMonths(1);
        dateStamp = Common.DateTimeToStamp(nextMothFirstDay);

        EventManager.Instance.Reg(GameEventType.ClansDetailRsp,this);
        EventManager.Instance.Reg(GameEventType.ClansModifyHeadRsp, this);
        EventManager.Instance.Reg(GameEventType.ClansGetReward, this);
        EventManager.Instance.Reg(GameEventType.FriendsUpdate, this);
    }

    /// <summary>
    /// A detail response re-renders the current tab, or the first tab when index is -1. A head
    /// change only swaps the icon, a claimed reward redraws the reward list and bar, and a friends
    /// update redraws the member list.
    /// </summary>
    public override void OnEvent(DortaLix.Event e)
    {
        if (e.type == GameEventType.ClansDetailRsp)
        {
            if (index != -1)
            {
                OnSelectPage(buttons[index]);
            }
            else
            {
                OnSelectPage(buttons[0]);
            }
        }
        else if (e.type == GameEventType.ClansModifyHeadRsp)
        {
            icon.spriteName = DataProxy.Get<ClansInfoModel>().detailInfo.head.ToString();
        }
        else if (e.type == GameEventType.ClansGetReward)
        {
            RefreshReward();
            RefreshRewardInfo();
        }
        else if (e.type == GameEventType.FriendsUpdate)
        {
            RefreshMembers();
            return ;
        }
    }

    /// <summary>
    /// Fills the left column from detailInfo. The join type sets both the description and the apply
    /// button text, and any value other than Any is treated as needing approval.
    /// </summary>
    public void RefreshLeft()
    {
        ClansDetailRsp info = DataProxy.Get<ClansInfoModel>().detailInfo;

        clansName.text = info.name.ToString();
        clansShortName.text = string.Format("[{0}]", info.shortName);

        icon.spriteName = info.head.ToString();

        clansIntroduction.text = info.notice.ToString();
        memberCount.text = string.Format("{0}/{1}", info.members.Count, info.maxPlayer);
        applyType.text = info.joinType != (byte)ClansInfoModel.ClanApplyType.Any ? Common.Localized("需要申请") : Common.Localized("任何人可以加入");

        applyText.text = DataProxy.Get<ClansInfoModel>().detailInfo.joinType != (byte)ClansInfoModel.ClanApplyType.Any ? Common.Localized("申请") : Common.Localized("加入");
    }

    /// <summary>
    /// Runs for tab clicks and after every detail response. Tab 0 is the detail page and any other
    /// index is the member list; each branch clears its own red-point marker.
    /// </summary>
    public override void OnSelectPage(GameObject go)
    {
        base.OnSelectPage(go);
        RefreshLeft();
        RefreshBtnState();
        
        if (index == 0)
        {
            RefreshDetail();
            RefreshRewardInfo();
            RedPointManager.Trigger(RedPointModule.clan_detail, false);
            
        }
        else
        {
            RefreshMembers();
            RedPointManager.Trigger(RedPointModule.clan_member, false);
        }
    }

    /// <summary>
    /// Chooses which action buttons show. With no clan, only Apply is visible; viewing another
    /// clan, nothing is. In the player's own clan, visibility follows self.pos: 1 and 2 see all
    /// four buttons, 3 loses the manager button, and 4 or any other value keeps only Quit.
    /// </summary>
    public void RefreshBtnState()
    {

        var model = DataProxy.Get<ClansInfoModel>();
        if (model.exsit)
        {
            applyBtn.SetActive(false);
            if (clanID == model.baseInfo.clanID)
            {
                Struct.ClansMember item = DataProxy.Get<ClansInfoModel>().self;
                // If the model has a clan but no own member record, an error is logged and the
                // buttons keep whatever state they already had.
                if(item == null)
                {
                    Debug.LogError("遇到bug");
                    return;
                }
                switch (item.pos)
                {
                    
                    case 1:
                        managerBtn.SetActive(true);
                        settingBtn.SetActive(true);
                        applylistBtn.SetActive(true);
                        quitBtn.SetActive(true);
                        break;
                    case 2:
                        managerBtn.SetActive(true);
                        settingBtn.SetActive(true);
                        applylistBtn.SetActive(true);
                        quitBtn.SetActive(true);
                        break;
                    case 3:
                        managerBtn.SetActive(false);
                        settingBtn.SetActive(true);
                        applylistBtn.SetActive(true);
                        quitBtn.SetActive(true);
                        break;
                    case 4:
                    default:
                        managerBtn.SetActive(false);
                        settingBtn.SetActive(false);
                        applylistBtn.SetActive(false);
                        quitBtn.SetActive(true);
                        break;
                }
            }
            else
            {
                applyBtn.SetActive(false);
                managerBtn.SetActive(false);
                settingBtn.SetActive(false);
                applylistBtn.SetActive(false);
                quitBtn.SetActive(false);
            } 
        }
        else
        {
            applyBtn.SetActive(true);
            managerBtn.SetActive(false);
            settingBtn.SetActive(false);
            applylistBtn.SetActive(false);
            quitBtn.SetActive(false);
        }
    }
    #region detail

    [Header("Reward")]
    public UISprite iconReward;

    [Header("Rank")]
    public UILabel rankLabel;

    [Header("Reward Rank")]
    public UILabel[] rankRewards;
    
    /// <summary>
    /// Shows the player's weekly points only when self is set, then the clan's weekly score, total
    /// score and rank.
    /// </summary>
    public void RefreshDetail()
    {

        Message.ClansDetailRsp info = DataProxy.Get<ClansInfoModel>().detailInfo;

        if (DataProxy.Get<ClansInfoModel>().self != null)
        {
            weekPoint.text = DataProxy.Get<ClansInfoModel>().self.score.ToString();
            selfPoint.gameObject.SetActive(true);
        }
        else
        {
            selfPoint.gameObject.SetActive(false);
        }
        totalPoint.text = info.score.ToString();
        totalPoint1.text = info.totalScore.ToString();


        // Ranks 1 to 3 use a sprite named after the rank number; higher ranks show the number as
        // text instead.
        rankSprite.spriteName = info.rank.ToString();
        rankLabel.text = info.rank.ToString();
        rankSprite.gameObject.SetActive(info.rank <= 3);
        rankLabel.gameObject.SetActive(info.rank > 3);

        clansName1.text = info.name.ToString();
        clansShortName1.text = string.Format("[{0}]", info.shortName);
    }
    
    #endregion

    #region members
    [Header("Member")]
    public UIGrid grid;
    public ClansMemberItemView item;
    /// <summary>
    /// Sorts the model's member list before binding it. The grid order, and the rank badge each row
    /// derives from its index, therefore follow that sort.
    /// </summary>
    public void RefreshMembers()
    {
        DataProxy.Get<ClansInfoModel>().Sort();
        UIController.Refresh<ClansMemberItemView, Struct.ClansMember>(grid, DataProxy.Get<ClansInfoModel>().detailInfo.members, item, null);
    }
    #endregion

    /// <summary>
    /// Countdown target from Common.DateTimeToStamp; the timer shows this value minus
    /// SysEnv.logicSrvTime.
    /// </summary>
    private int dateStamp;
    private Action timer;
}

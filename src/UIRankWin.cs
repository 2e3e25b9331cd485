/*
 * Drives a ranking window whose tabs map to types 0 to 4. Types 0 to 3 are paged player rankings
 * and type 4 is a clan ranking. RankWinsManager keeps static caches: it sends requests, receives
 * replies through the Proto delegates set in Reg, merges pages into per-type lists and calls the
 * UIRankWin instance to redraw. UIRankWin switches tabs, draws cached rows or requests them, and
 * asks for the next page as the scroll view is dragged past the loaded rows. UIRankRewardItem
 * shows one reward bracket read from Lua config. The reply handlers dereference
 * UIRankWin.instance, which Awake sets.
 */
using UnityEngine;
using System.Collections.Generic;
using DortaLix;
public class UIRankRewardItem : MonoBehaviour {
    public UILabel rank;
    public UIGrid grid;
    public GameObject item;

    /// <summary>
    /// Shows one number when start and end rank match, otherwise start-end; for example 4 and 10
    /// gives 4-10. The reward id is looked up in MailReward. Each of its four type/value pairs with
    /// a non-zero type becomes one grid child, with the type id as sprite name and the formatted
    /// value as label. A missing row leaves the grid untouched.
    /// </summary>
    public void SetReward(RankWinsManager.RankWeeklyReward reward) {

        rank.text = reward.startRank == reward.endRank ? reward.startRank.ToString() : string.Format("{0}-{1}", reward.startRank, reward.endRank);


        Table.MailReward mailreward = Table.MailReward.Get((uint)reward.reward);
        // Kept parallel: index i in both lists describes the same reward.
        List<uint> keys = new List<uint>();
        List<string> rewards = new List<string>();
        if (mailreward != null) {
            if (mailreward.RewardType1 != 0) {
                keys.Add(mailreward.RewardType1);
                string value = Common.GetResourceValue(mailreward.RewardType1, mailreward.RewardValue1);
                rewards.Add(value);
            }
            if (mailreward.RewardType2 != 0) {
                keys.Add(mailreward.RewardType2);
                string value = Common.GetResourceValue(mailreward.RewardType2, mailreward.RewardValue2); 
                rewards.Add(value);

            }
            if (mailreward.RewardType3 != 0) {
                keys.Add(mailreward.RewardType3);
                string value = Common.GetResourceValue(mailreward.RewardType3, mailreward.RewardValue3);
                rewards.Add(value);
            }
            if (mailreward.RewardType4 != 0) {
                keys.Add(mailreward.RewardType4);
                string value = Common.GetResourceValue(mailreward.RewardType4, mailreward.RewardValue4);
                rewards.Add(value);
            }
            // The loop reads child i for each filled pair, so it relies on SmartGrid leaving at
            // least rewards.Count children.
            Common.SmartGrid(grid, rewards.Count, item);
            for (int i = 0; i < rewards.Count; i++) {
                Transform child = grid.transform.GetChild(i);
                child.GetComponent<UISprite>().spriteName = keys[i].ToString();
                child.GetChild(0).GetComponent<UILabel>().text = rewards[i];
            }

        }
    }
}


public class RankWinsManager {

    public RankWinsManager() {
    }

    /// <summary>
    /// Caches keyed by rank type: the player's own entry, the merged rows, and whether the last
    /// page has arrived. They outlive the window and are emptied only by Clear.
    /// </summary>
    public static Dictionary<byte, Struct.RankSelfInfo> selfRanks = new Dictionary<byte, Struct.RankSelfInfo>();
    public static Dictionary<byte, List<Struct.RankInfo>> ranks = new Dictionary<byte, List<Struct.RankInfo>>();
    public static Dictionary<byte, bool> rankAllReveived = new Dictionary<byte, bool>();
    /// <summary>
    /// Set false when a list request for types 0 to 3 is sent, and true again in OnRankList. While
    /// false, every SendRankReq call, clan requests included, is dropped.
    /// </summary>
    private static bool canSend = true;
    public static List<RankWeeklyReward> weeklyWinRewards = new List<RankWeeklyReward>();
    public static List<RankWeeklyReward> weeklyKillRewards = new List<RankWeeklyReward>();
    public static List<RankWeeklyReward> monthlyClansRewards = new List<RankWeeklyReward>();
    /// <summary>
    /// Leaves canSend and the reward bracket lists as they are.
    /// </summary>
    public static void Clear() {
        selfRanks.Clear();
        ranks.Clear();
        rankAllReveived.Clear();
    }
    /// <summary>
    /// Assigning the delegates replaces any earlier handler, and ReadConfig clears before loading,
    /// so calling this twice does not duplicate anything.
    /// </summary>
    public static void Reg() {
        Message.Proto.delegate_RankListRsp = OnRankList;
        Message.Proto.delegate_RankSelfRsp = OnSelfRank;
        Message.Proto.delegate_ClansRankRsp = OnRecvClanRank;
        ReadConfig();
    }

    private static void OnRecvClanRank(Message.ClansRankRsp p) {
        Common.HideLoading();
        // Swaps to the clan grid, fills it from the reply and resets scrolling. Clan rows are not
        // cached, so each visit to the clan tab requests them again.
        UIRankWin.instance.grid.gameObject.SetActive(false);
        UIRankWin.instance.clanGrid.gameObject.SetActive(true);
        UIController.Refresh<UIRankClanItemView, Struct.ClansRankInfo>(UIRankWin.instance.clanGrid, p.list, UIRankWin.instance.clanItem, UIRankWin.instance);
        UIRankWin.instance.clanGrid.Reposition();
        UIRankWin.instance.scrollview.ResetPosition();
    }

    /// <summary>
    /// Each Lua table is a 1-based array of three-number rows: start rank, end rank and reward id.
    /// Lua numbers arrive as double, hence the double-then-int casts.
    /// </summary>
    private static void ReadConfig() {
        weeklyWinRewards.Clear();
        weeklyKillRewards.Clear();
        monthlyClansRewards.Clear();
        LuaInterface.LuaTable luaTable = SystemConfig.Instance.GetLuaTable("RANK_REWARD_WEEK_WIN");
        for (int i = 1; i <= luaTable.Count; i++) {
            LuaInterface.LuaTable reward = (LuaInterface.LuaTable)luaTable[i];
            weeklyWinRewards.Add(new RankWeeklyReward((int)(double)reward[1], (int)(double)reward[2], (int)(double)reward[3]));
        }
        luaTable = SystemConfig.Instance.GetLuaTable("RANK_REWARD_WEEK_KILL");
        for (int i = 1; i <= luaTable.Count; i++) {
            LuaInterface.LuaTable reward = (LuaInterface.LuaTable)luaTable[i];
            weeklyKillRewards.Add(new RankWeeklyReward((int)(double)reward[1], (int)(double)reward[2], (int)(double)reward[3]));
        }
        luaTable = SystemConfig.Instance.GetLuaTable("ClansRankRewards");
        for (int i = 1; i <= luaTable.Count; i++) {
            LuaInterface.LuaTable reward = (LuaInterface.LuaTable)luaTable[i];
            monthlyClansRewards.Add(new RankWeeklyReward((int)(double)reward[1], (int)(double)reward[2], (int)(double)reward[3]));
        }

    }

    /// <summary>
    /// Not limited by canSend, so each own-rank request is sent immediately.
    /// </summary>
    public static void SendSelfRankReq(byte type) {
        Message.RankSelfReq p = new Message.RankSelfReq();
        p.type = type;
        Common.SendNewProto(p);
    }
    /// <summary>
    /// start is the row offset, cast to byte. It stays below 100 because UIRankWin.Update only
    /// pages while fewer than 100 rows are loaded. The page size is UIRankWin.pageNum.
    /// </summary>
    public static void SendRankReq(byte type, int start) {
        if (canSend) {
            // Types 0 to 3 use the paged list request; any other type is the clan ranking, sent
            // without an offset or limit.
            if (type < 4) {
                canSend = false;
                Message.RankListReq p = new Message.RankListReq();
                p.offset = (byte)start;
                p.limit = UIRankWin.pageNum;
                p.type = type;
                Common.SendNewProto(p);
                Common.ShowLoading();
            }
            else {
                Message.ClansRankReq p = new Message.ClansRankReq();
                Common.ShowLoading();
                Common.SendNewProto(p);
            }
        }
    }

    /// <summary>
    /// Inserts or replaces the player's own entry for that type, then forwards it.
    /// UIRankWin.OnSelfRank ignores entries for other tabs.
    /// </summary>
    static void OnSelfRank(Message.RankSelfRsp p) {
        if (!selfRanks.ContainsKey(p.type)) {
            selfRanks.Add(p.type, p.self);
        }
        else {
            selfRanks[p.type] = p.self;
        }
        UIRankWin.instance.OnSelfRank(p.self);
    }
    static void OnRankList(Message.RankListRsp p) {
        // Reopened before merging, so the next page can be requested as soon as this one is drawn.
        canSend = true;
        // The first reply for a type creates its list and marks it incomplete.
        if (!ranks.ContainsKey(p.type)) {
            ranks.Add(p.type, new List<Struct.RankInfo>());
            rankAllReveived.Add(p.type, false);
        }

        // Each row goes to its absolute position offset + i. Positions past the end are appended
        // and earlier ones overwritten, so a repeated page replaces rows instead of duplicating
        // them. Example: 9 cached rows and a 9-row page at offset 9 appends rows 9 to 17.
        for (int i = 0; i < p.list.Count; i++) {
            if (i + p.offset >= ranks[p.type].Count) {
                ranks[p.type].Add(p.list[i]);
            }
            else {
                ranks[p.type][i + p.offset] = p.list[i];
            }
        }
        // A reply shorter than a page ends the ranking. Example: pageNum 9 and a 4-row reply marks
        // the type complete, which stops Update from paging.
        if (p.list.Count < UIRankWin.pageNum) {
            rankAllReveived[p.type] = true;
        }
        Common.HideLoading();
        // Only the visible tab is drawn; the scroll is reset when its first page arrives. A visible
        // tab whose request was dropped while this one was pending is asked for now.
        if (UIRankWin.instance.currentType == p.type) {
            UIRankWin.instance.OnRankList(ranks[p.type], p.offset == 0);
        }
        else if (!ranks.ContainsKey(UIRankWin.instance.currentType)) {
            SendRankReq(UIRankWin.instance.currentType, 0);
        }
    }

    /// <summary>
    /// One reward bracket: the rank range from startRank to endRank and the MailReward id given to
    /// it.
    /// </summary>
    public class RankWeeklyReward {
        public int startRank;
        public int endRank;
        public int reward;
        public RankWeeklyReward(int startRank, int endRank, int reward) {
            this.startRank = startRank;
            this.endRank = endRank;
            this.reward = reward;
        }
    }
}

public class UIRankWin : MonoBehaviour {
    public UILabel playername;
    public UILabel clansShortName;
    public UIWidget rankList;
    public GameObject rewardInf;
    public GameObject rewardInfClose;
    public GameObject btn_ShowRewards;
    public UIGrid buttonGrid;
    public UILabel selfRank;
    public UILabel selfWins;
    public UIGrid rewardsGrid;
    public UIGrid grid;
    public UIScrollView scrollview;
    public UILabel headerType;
    public UIRankRewardItem rewardItem;
    private int recordCount;
    /// <summary>
    /// Set in Awake and used by RankWinsManager's reply handlers to reach the open window.
    /// </summary>
    public static UIRankWin instance;
    /// <summary>
    /// Type of the selected tab, parsed from the clicked button's name.
    /// </summary>
    public byte currentType = 0;

    public UIRankItemView item;
    public UIRankLoopScrollView loopView;
    public UIRankClanItemView clanItem;
    public UIRankClanLoopScrollView clanLoopView;
    public UIGrid clanGrid;
    protected GameObject currentButton;
    /// <summary>
    /// Rows per list request, and the threshold below which a reply counts as the last page.
    /// </summary>
    public static byte pageNum = 9;
    /// <summary>
    /// Shows the player name, plus the clan short name in brackets when the player has a clan. Each
    /// tab button is renamed to its child index so OnClickButton can parse the type from the name.
    /// Indexes 0 to 4 get localized labels.
    /// </summary>
    void Awake() {
        instance = this;
        if (!DataProxy.Get<ClansInfoModel>().exsit) {
            playername.text = DataWrapper.Player.instance.name;
        }
        else {
            Message.PlayerClanBaseInfoRsp baseInfo = DataProxy.Get<ClansInfoModel>().baseInfo;
            playername.text = DataWrapper.Player.instance.name;
            clansShortName.text = string.Format("[{0}]", baseInfo.shortName);
        }
        clansShortName.gameObject.SetActive(DataProxy.Get<ClansInfoModel>().exsit);
        UIEventListener.Get(btn_ShowRewards).onClick = OnClickShowRewards;
        btn_ShowRewards.SetActive(false);
        UIEventListener.Get(rewardInfClose).onClick = OnCloseRewards;

        for (int i = 0; i < buttonGrid.transform.childCount; i++) {
            GameObject btn = buttonGrid.transform.GetChild(i).gameObject;
            btn.name = i.ToString();
            UILabel label = btn.GetComponentInChildren<UILabel>();
            switch (i) {
                case 0: label.text = Common.Localized("总胜利"); break;
                case 1: label.text = Common.Localized("总击杀"); break;
                case 2: label.text = Common.Localized("周胜利"); break;
                case 3: label.text = Common.Localized("周击杀"); break;
                case 4: label.text = Common.Localized("军团"); break;
            }
            UIEventListener.Get(btn).onClick = OnClickButton;
        }
    }

    void OnEnable() {
        if (Camera.main != null) {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
        Singleton<EventManager>.Instance.Reg(GameEventType.ClansDetailRsp, OnRecvClanDetail);
        // Every enable starts on the first tab, which redraws from cache or requests its rows.
        OnClickButton(buttonGrid.transform.GetChild(0).gameObject);
    }

    private void OnRecvClanDetail(GameEventType e, object[] objs) {
        // Opens the clan detail scenario with the clan id from ClansInfoModel and the current user
        // id.
        SystemLoader.LoadScenerio(EScenario.clansDetail, new Parameters(string.Format("clanID={0},uid={1}", DataProxy.Get<ClansInfoModel>().detailInfo.id, SysEnv.userID)));
    }

    void OnDisable() {
        if (Camera.main != null) {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
        Singleton<EventManager>.Instance.UnReg(GameEventType.ClansDetailRsp, OnRecvClanDetail);
    }

    void OnCloseRewards(GameObject go) {
        rewardInf.SetActive(false);
    }

    void OnClickShowRewards(GameObject go) {
        rewardInf.SetActive(true);
        List<RankWinsManager.RankWeeklyReward> rewards = null;
        // The reward button is shown only for types 2 to 4, and each of those maps to a bracket
        // list here.
        switch (currentType) {
            case 2:
                rewards = RankWinsManager.weeklyWinRewards;
                break;
            case 3:
                rewards = RankWinsManager.weeklyKillRewards;
                break;
            case 4:
                rewards=RankWinsManager.monthlyClansRewards;
                break;
        }
        Common.SmartGrid(rewardsGrid, rewards.Count, rewardItem.gameObject);
        for (int i = 0; i < rewards.Count; i++) {
            rewardsGrid.transform.GetChild(i).GetComponent<UIRankRewardItem>().SetReward(rewards[i]);
        }

    }

    /// <summary>
    /// Selection is shown by setting the alpha of the button's child named Selected to 1 or 0.
    /// </summary>
    void SelectButton(GameObject go, bool b) {
        UISprite sprite = go.transform.FindChild("Selected").GetComponent<UISprite>();
        if (b) {
            sprite.alpha = 1f;
        }
        else {
            sprite.alpha = 0f;
        }
    }
    /// <summary>
    /// Switching tabs deselects the old button, closes the reward popup and sets the header and
    /// reward button. It then draws cached rows or requests the page at offset 0. The own-rank
    /// request waits 0.1 s on the Timer. Its lambda reads currentType when it runs, so a tab change
    /// within that delay requests the newer tab.
    /// </summary>
    void OnClickButton(GameObject go) {
        if (currentButton != null) {
            SelectButton(currentButton, false);
        }
        currentButton = go;
        SelectButton(currentButton, true);
        OnCloseRewards(go);
        uint type = uint.Parse(go.name);
        switch (type) {
            case 0://win all
                headerType.text = Common.Localized("胜利次数");
                btn_ShowRewards.SetActive(false);
                break;
            case 1://kill all
                headerType.text = Common.Localized("击杀数");
                btn_ShowRewards.SetActive(false);
                break;
            case 2://win week
                headerType.text = Common.Localized("胜利次数");
                btn_ShowRewards.SetActive(true);
                break;
            case 3://kill week
                headerType.text = Common.Localized("击杀数");
                btn_ShowRewards.SetActive(true);
                break;
            case 4://Clans Score
                headerType.text = Common.Localized("军团积分");
                btn_ShowRewards.SetActive(true);
                break;
        }
        currentType = (byte)type;
        if (RankWinsManager.ranks.ContainsKey(currentType)) {
            OnRankList(RankWinsManager.ranks[currentType], true);
        }
        else {
            RankWinsManager.SendRankReq(currentType, 0);
        }
        if (RankWinsManager.selfRanks.ContainsKey(currentType)) {
            OnSelfRank(RankWinsManager.selfRanks[currentType]);
        }
        else {
            Singleton<Timer>.Instance.Run(new ActionDelay(0.1f, () => {
                RankWinsManager.SendSelfRankReq(currentType);
            }));
        }

        // The own-rank label is hidden on the clan tab.
        selfRank.gameObject.SetActive(currentType < 4);

    }
    /// <summary>
    /// Ignores entries for any other tab. Rank 0 or above 100 shows a localized not-ranked text, so
    /// 57 shows 57 and 150 shows that text. The score goes to selfWins for every type.
    /// </summary>
    public void OnSelfRank(Struct.RankSelfInfo rank) {
        if (rank.type == currentType) {
            if (rank.rank == 0 || rank.rank > 100) {
                selfRank.text = Common.Localized("未上榜");
            }
            else {
                selfRank.text = rank.rank.ToString();
            }
            Debug.LogError(rank.rank);
            selfWins.text = rank.score.ToString();
        }
    }


    /// <summary>
    /// Swaps back from the clan grid and stores the row count that Update uses for paging. Only a
    /// first page resets the scroll position, so later pages extend the list without jumping.
    /// </summary>
    public void OnRankList(List<Struct.RankInfo> ranks, bool reset) {
        UIRankWin.instance.grid.gameObject.SetActive(true);
        UIRankWin.instance.clanGrid.gameObject.SetActive(false);
        recordCount = ranks.Count;
        UIController.Refresh<UIRankItemView, Struct.RankInfo>(grid, ranks, item, this);
        if (reset) {
            scrollview.ResetPosition();
            grid.Reposition();
        }
    }

    /// <summary>
    /// Starting local y of the scroll view; Start overwrites this initial value with the real one.
    /// </summary>
    private float y = 487;

    void Start() {
        y = scrollview.transform.localPosition.y;
    }

    /// <summary>
    /// Paging trigger for an incomplete type with between pageNum and 99 rows loaded. It asks for
    /// offset recordCount once the view has moved up by more than (recordCount - pageNum + 1) row
    /// heights. Example: 9 rows with cellHeight 100 gives lastCount 1, so moving more than 100
    /// requests offset 9. canSend keeps later frames from resending before the reply. The clan tab
    /// never pages, as it has no rankAllReveived entry.
    /// </summary>
    void Update() {
        if (RankWinsManager.rankAllReveived.ContainsKey(currentType)) {
            bool result = RankWinsManager.rankAllReveived[currentType];
            if (!result) {
                float curY = scrollview.transform.localPosition.y;
                if (recordCount < 100 && recordCount >= pageNum) {//显示剩余数量
                    int lastCount = (int)(recordCount - pageNum + 1);
                    if (curY - y > grid.cellHeight * lastCount) {
                        RankWinsManager.SendRankReq(currentType, recordCount);
                    }
                }
            }
        }
    }
    /// <summary>
    /// Empties the shared caches so the next window fetches fresh rows.
    /// </summary>
    void OnDestroy() {
        RankWinsManager.Clear();
    }


}

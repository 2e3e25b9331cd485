/*
 * Shows the post-battle result screen, split into tabbed pages, and fills them from a
 * BattleResultRsp. Awake wires the tab, shop, close and share buttons and hides the row templates,
 * detail panels and every page, then Start opens the first tab. When Refresh is called, it finds
 * the local player's entry, splits all players into two teams and fills the personal, team and
 * statistics pages, then sets the win, lose or draw banner. Each list reuses the existing grid
 * children, clones a template for any extra rows and hides the leftovers. The static instance and
 * the camera blur live only while this component exists or is enabled.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Message;

public class BattleResultView : MonoBehaviour {
    /// <summary>
    /// Set in Awake and cleared in OnDestroy, so it refers to the live result screen or is null.
    /// </summary>
    public static BattleResultView instance;
    /// <summary>
    /// tags, pages and selects are matched by index: clicking tags[i] shows selects[i] and
    /// pages[i], so the three lists must keep the same order.
    /// </summary>
    public List<GameObject> tags = new List<GameObject>();
    public List<GameObject> pages = new List<GameObject>();
    public List<GameObject> selects = new List<GameObject>();

    public GameObject selectTag;
    public GameObject selectPage;
    /// <summary>
    /// Index of the open tab, as found by tags.IndexOf in OnClickTag.
    /// </summary>
    public int pageIndex;
    public UITexture tankIcon;
    public UILabel tankName;
    public UILabel tankReason;
    public UILabel time1;
    public UIButton moreExp;
    public UIButton buyTank;
    public UIGrid myGrid;
    public UIWidget normal;
    public UIWidget vip;
    public UIGrid teamGridLeft;
    public UIGrid teamGridRight;
    /// <summary>
    /// Template row for the team lists, hidden in Awake and cloned by the team RefreshGrid when a
    /// grid has too few children.
    /// </summary>
    public BattelResultTeamItemView teamItem;

    // 页面3国防参数
    public UILabel kaiqiang;
    public UILabel mingzhong_and_chuantou;
    public UILabel shanghai_and_jihui;
    public UILabel shanghai;
    public UILabel found;
    public UILabel chengshougongji;

    public UILabel weizhaocheng;
    public UILabel chuantou;
    public UILabel jidizhanlingdefen;
    public UILabel jidifangshoudefen;
    public UILabel licheng;
    /// <summary>
    /// Column totals for the per-target hurt list; the length also sizes the totals array that each
    /// row adds into.
    /// </summary>
    public UILabel[] totalThreeLables;

    /// <summary>
    /// Template row for the local player's per-target hurt list.
    /// </summary>
    public BattleResultMineItemView item;

    public UILabel lblFound;
    public UILabel lblHurt;
    public UILabel lblDestory;

    public UILabel coin;
    public UILabel exp;
    public UILabel exp_final;
    public UILabel coinRate_vip, expRate_vip;
    public UILabel lblCoinRate_Tank, lblExpRate_Tank;

    public UILabel lblCoin_All, lblExp_All;
    public UILabel coinRate, expRate;

    public UILabel lblVIP_Caption, lblTank_Caption;

    public UISprite spr_vip;
    public UISprite sprVip_Exp, sprVip_Coin;
    public UISprite sprTank_Exp, sprTank_Coin, sprGoldTank;
    //结果收益

    [Header("收益详细")]
    public UILabel lblgetcoin;

    public UILabel lblRepair, lblBullet, lblMaterialSupply, lblItemSupply, lbCoatingCost;
    public UILabel lblDevExp, lblCrewExp, lblGlobalExp;
    public UILabel lblclanScore;
    public GameObject lblclango;


    //结果
    public UILabel lblFinalCoin, lblFinalCoin2;

    //结果信息
    public UILabel lblBattleEndInfo;

    public UILabel lblBattleMapInfo;
    public UIButton close;

    public GameObject winEffect;

    public UISprite battleResult;

    public BattleResultDetailView viewleft;
    public BattleResultDetailView viewright;

    public UILabel lblResult;

    [Header("Medal")]
    public UIMedal medalModel;
    public UIGrid medalGrid;
    public GameObject medalHide;

	[Header("HonerPage")]
	public UIMedal honerModel;
	public UIGrid honerGrid;
	public UIGrid medalGrid1;
	public UILabel youjunTotalHurt;
	public UILabel dijunTotalHurt;



    /// <summary>
    /// Highlight of the last clicked team row, hidden on the next click so that only one row is
    /// marked.
    /// </summary>
    private GameObject preSelected;

    public GameObject shareGo;

    void Start()
    {
        // Start runs after Awake, so the listeners are wired and all pages are hidden before the
        // first tab is opened.
        OnClickTag(tags[0]);
    }

    private void Update()
    {
    }

    void Awake()
    {
        instance = this;

        foreach (var tag in tags)
        {
            // Each tag passes its own GameObject, which OnClickTag turns back into an index.
            UIEventListener.Get(tag.gameObject).onClick = OnClickTag;
        }
        foreach (var select in selects)
        {
            select.gameObject.SetActive(false);
        }


        UIEventListener.Get(moreExp.gameObject).onClick = OnBuyVip;
        UIEventListener.Get(buyTank.gameObject).onClick = OnBuyTank;


        // Templates are hidden so that they act only as sources for clones and never show as rows
        // themselves.
        item.gameObject.SetActive(false);
        teamItem.gameObject.SetActive(false);

        viewleft.gameObject.SetActive(false);
        viewright.gameObject.SetActive(false);

        medalModel.gameObject.SetActive(false);

		honerModel.gameObject.SetActive(false);

        foreach (var page in pages)
        {
            page.gameObject.SetActive(false);
        }

        // Destroying the screen triggers OnDestroy, which releases resources and clears instance,
        // before the previous scene is loaded.
        UIEventListener.Get(close.gameObject).onClick = (go) =>
        {
            GameObject.Destroy(gameObject);
            SystemLoader.LoadPrevScenerio();
        };

        UIEventListener.Get(shareGo).onClick = (go) => { SDKManager.Share(Common.Localized("来看看我的战绩！")); };

    }
    void OnEnable()
    {
        if (Camera.main != null)
        {
            // AddMissingComponent adds the blur only if the camera lacks it, so repeated enables
            // reuse one component; OnDisable turns the same component off instead of removing it.
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
    }
    void OnDisable()
    {
        if (Camera.main != null)
        {
            NGUITools.AddMissingComponent<UnityStandardAssets.ImageEffects.BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
    }
    void OnBuyVip(GameObject go)
    {
        // The Parameters string chooses the shop page: page 3 for the VIP offer here, page 0 for
        // tanks below.
        SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=3"));
    }
    void OnBuyTank(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.shop, new Parameters("page=0"));
    }

    void OnClickTag(GameObject go)
    {
        // The previous marker is hidden first, so only the clicked tag stays marked.
        if (selectTag != null)
        {
            selectTag.gameObject.SetActive(false);
        }
        // go must be one of tags; any other object gives IndexOf -1, which selects cannot be
        // indexed with.
        pageIndex = tags.IndexOf(go);
        selectTag = selects[pageIndex];
        selectTag.gameObject.SetActive(true);
        OnClickPage(pageIndex);

    }

    void OnClickPage(int index)
    {
        if (selectPage != null)
        {
            selectPage.gameObject.SetActive(false);
        }
        selectPage = pages[index];
        // Unity's bool conversion treats a destroyed or unassigned page as false, so it is only
        // activated if it exists.
        if (selectPage)
        {
            selectPage.gameObject.SetActive(true);
        }
    }
    void OnDestroy()
    {

        // Releases resources loaded with this component as user, such as the tank icon loaded in
        // OnPageOne.
        ResManager.RemoveUser(this);
        Destroy(medalModel);
        instance = null;
    }



    internal void Refresh(Message.BattleResultRsp result)
    {

        List<Struct.BattleResultInfo> mineTeam = new List<Struct.BattleResultInfo>();
        List<Struct.BattleResultInfo> enemyTeam = new List<Struct.BattleResultInfo>();
        Struct.BattleResultInfo mine = null;
        // The first loop finds the local player by user ID; its group then sorts every entry, the
        // local player included, into mineTeam or enemyTeam.
        foreach (var item in result.resultInfo)
        {
            if (item.userid == SysEnv.userID)
            {
                mine = item;
                break;
            }
        }
        foreach (var item in result.resultInfo)
        {
            if (item.group == mine.group)
            {
                mineTeam.Add(item);
            }
            else
            {
                enemyTeam.Add(item);
            }
        }

        OnPageOne(mine, result);
        OnPageTwo(mineTeam, enemyTeam, result.winGroup == mine.group);
        OnPageThree(mine);
        string reason = string.Empty;
        // winGroup 2 marks a draw and is tested before the group comparison; in a draw finishType
        // is not read.
        if (result.winGroup == 2)//tied
        {
            AudioController.PlayMusic("ui_lose_battle");
            winEffect.SetActive(false);
            battleResult.spriteName = "tied";
            reason = Common.Localized("平局");
            lblResult.text = Common.Localized("平局");
            lblResult.color = Color.white;

        }
        else if (result.winGroup == mine.group)
        {
            winEffect.SetActive(true);
            battleResult.spriteName = "win";
            lblResult.text = Common.Localized("胜利!");
            AudioController.PlayMusic("ui_win_battle");

            // finishType picks the reason: 1 for all vehicles destroyed, 2 for a captured base, 3
            // for more kills. Any other value leaves reason empty, so only the practice prefix, if
            // any, is shown.
            if (result.finishType == 1)
            {
                reason = Common.Localized("敌方车辆全灭");
            }
            else if (result.finishType == 2)
            {
                reason = Common.Localized("占领敌方基地");
            }
            else if (result.finishType == 3)
            {
                reason = Common.Localized("我方击杀了更多敌方车辆");
            }

        }
        else
        {
            battleResult.spriteName = "lose";
            winEffect.SetActive(false);
            lblResult.text = Common.Localized("战败");
            AudioController.PlayMusic("ui_lose_battle");
            if (result.finishType == 1)
            {
                reason = Common.Localized("我方车辆全灭");
            }
            else if (result.finishType == 2)
            {
                reason = Common.Localized("被占领基地");
            }
            else if (result.finishType == 3)
            {
                reason = Common.Localized("敌方击杀了更多我方车辆");
            }
        }
        string attach = string.Empty;
        // battleType 2 is practice; its localized no-gains label goes before the reason.
        if (result.battleType == 2)
        {//练习
            attach = Common.Localized("(无收益)练习") + " ";
        }
        lblBattleMapInfo.text = Table.Battlefield.Get((uint)result.mapID).Name;
        lblBattleEndInfo.text = attach + reason;
    }

    private void OnPageOne(Struct.BattleResultInfo mine, Message.BattleResultRsp result)
    {
        // The icon path is "TankIcons/" plus the tank table ID. Passing this as the user lets
        // OnDestroy release the icon.
        tankIcon.mainTexture = Common.LoadResource("TankIcons/" + Table.Tank.Get((uint)mine.tankid).ID, this) as Texture;

        Table.Tank tankTable = Table.Tank.Get((uint)mine.tankid);
        tankName.text = tankTable.Name;
        // A destroyerUID of 0 means the player survived; otherwise the destroyer's name is looked
        // up in the same response.
        if (mine.destroyerUID != 0)
        {

            Struct.BattleResultInfo destroyer = DataWrapper.Player.instance.battleResult.FindResultInfo(mine.destroyerUID, result);
            tankReason.text = Common.Localized("被摧毁") + "(" + destroyer.name.ToString() + ")";
        }
        else
        {
            tankReason.text = Common.Localized("幸存");
        }



        DateTime time = Common.StampToDateTime(result.time.ToString());

        // "hh" is a 12-hour clock with no AM/PM marker, so 14:05:09 shows as 02:05:09.
        time1.text = time.ToString("yyyy/MM/dd") + "  " + time.ToString("hh:mm:ss");
        lblHurt.text = mine.hurt.ToString() + " / " + mine.helpHurt.ToString();
        lblDestory.text = mine.destroyEnemyCount.ToString();
        Struct.BattleGainsInfo gainsinfo = null;
        // The loop does not break, so if several gains entries match, the last one wins; gainsinfo
        // stays null when none match.
        foreach (var gain in result.gains)
        {
            if (gain.userid == mine.userid)
            {
                gainsinfo = gain;
            }
        }
        // Medals are refreshed before the null check, so they update even when the response has no
        // gains for this player.
        RefreshMedal(mine.honor);

        // With no gains entry, all gain labels and the hurt grid keep their previous contents.
        if (gainsinfo == null)
            return;

        // A VIP rate of 20 shows as "+20%" on both labels. Without VIP, a greyed "+50%" is shown
        // in its place.
        if (gainsinfo.vip > 0)
        {
            coinRate_vip.text = string.Format("+{0:D}%", gainsinfo.vip);
            expRate_vip.text = string.Format("+{0:D}%", gainsinfo.vip);
        }
        else
        {
            coinRate_vip.text = "+50%";
            expRate_vip.text = "+50%";

            expRate_vip.color = Color.gray;
            coinRate_vip.color = Color.gray;
            sprVip_Exp.color = Color.gray;
            sprVip_Coin.color = Color.gray;
        }

        // Only tanks whose table GType is 1 show their coin and exp bonus rates; other tanks show
        // greyed "+0%".
        if (tankTable.GType == 1)
        {
            lblCoinRate_Tank.text = string.Format("+{0:D}%", gainsinfo.tankCoinRate);
            lblExpRate_Tank.text = string.Format("+{0:D}%", gainsinfo.tankExpRate);
        }
        else
        {
            lblCoinRate_Tank.color = Color.gray;
            lblExpRate_Tank.color = Color.gray;

            sprTank_Exp.color = Color.gray;
            sprTank_Coin.color = Color.gray;
            sprGoldTank.color = Color.gray;

            lblCoinRate_Tank.text = "+0%";
            lblExpRate_Tank.text = "+0%";
        }


        exp.text = gainsinfo.baseExp.ToString();
        coin.text = gainsinfo.baseCoin.ToString();

        lblCoin_All.text = gainsinfo.coin.ToString();
        lblExp_All.text = gainsinfo.exp.ToString();

        exp_final.text = gainsinfo.exp.ToString();

        //首胜加成
        if (gainsinfo.dailyCoinRate > 0)
        {
            coinRate.alpha = 1.0f;
            coinRate.text = Common.Localized("首胜x ") + gainsinfo.dailyCoinRate;
        }
        else
        {
            coinRate.alpha = 0.0f;
        }
        if (gainsinfo.dailyExpRate > 0)
        {
            expRate.alpha = 1.0f;
            expRate.text = Common.Localized("首胜x ") + gainsinfo.dailyExpRate;
        }
        else
        {
            expRate.alpha = 0.0f;
        }

        //收益详细
        lblgetcoin.text = gainsinfo.coin.ToString();
        // Each cost is written only when it is positive, as a red negative number; a zero cost
        // leaves whatever text and colour the label already had.
        if (gainsinfo.repairCoin > 0)
        {
            lblRepair.text = "-" + gainsinfo.repairCoin.ToString();
            lblRepair.color = Color.red;
        }

        if (gainsinfo.bulletCoin > 0)
        {
            lblBullet.text = "-" + gainsinfo.bulletCoin.ToString();
            lblBullet.color = Color.red;
        }

        if (gainsinfo.materialCoin > 0)
        {
            lblMaterialSupply.text = "-" + gainsinfo.materialCoin.ToString();
            lblMaterialSupply.color = Color.red;
        }

        if (gainsinfo.supplyItemCoin > 0)
        {
            lblItemSupply.text = "-" + gainsinfo.supplyItemCoin.ToString();
            lblItemSupply.color = Color.red;
        }

        if (gainsinfo.coatingCoin > 0)
        {
            lbCoatingCost.text = "-" + gainsinfo.coatingCoin.ToString();
            lbCoatingCost.color = Color.red;
        }


        lblDevExp.text = gainsinfo.exp.ToString();
        lblCrewExp.text = gainsinfo.pilotExp.ToString();
        lblGlobalExp.text = gainsinfo.gExp.ToString();

        // The clan row is shown only when the clan short name has a non-zero length.
        lblclango.SetActive(mine.clanShortName.GetLength() != 0);
        lblclanScore.text = gainsinfo.exp.ToString();


        // A negative realCoin is a net loss and is drawn in red in both labels; a non-negative
        // value keeps the labels' current colour.
        if (gainsinfo.realCoin < 0)
        {
            lblFinalCoin.text = gainsinfo.realCoin.ToString();
            lblFinalCoin.color = Color.red;

            lblFinalCoin2.text = gainsinfo.realCoin.ToString();
            lblFinalCoin2.color = Color.red;
        }
        else
        {
            lblFinalCoin.text = gainsinfo.realCoin.ToString();
            lblFinalCoin2.text = gainsinfo.realCoin.ToString();
        }

        RefreshGrid(mine.hurtinfo, myGrid, result);
    }

    /// <summary>
    /// Honors are split by their table Type: Type 5 entries fill honerGrid, and all others fill
    /// both medalGrid and medalGrid1. medalHide is shown only when at least one honor is not Type
    /// 5.
    /// </summary>
    private void RefreshMedal(List<Struct.HonorInfo> infos)
    {
        List<Transform> childs = medalGrid.GetChildList();
        List<Struct.HonorInfo> HonorList = new List<Struct.HonorInfo>();
        List<Struct.HonorInfo> HonorJunXian = new List<Struct.HonorInfo>();
        foreach (var info in infos)
        {
            Table.Honor honorTable = Table.Honor.Get(info.id);
            if (honorTable.Type!=5)
            {
                HonorList.Add(info);
            }
            else
            {
                HonorJunXian.Add(info);
            }
        }

        medalHide.gameObject.SetActive(HonorList.Count > 0);
        RefreshHoner(HonorList, medalGrid, medalModel);
		RefreshHoner(HonorJunXian,honerGrid,honerModel);

		RefreshHoner(HonorList,medalGrid1,honerModel);
    }

	/// <summary>
	/// Fills grid with one UIMedal per entry in order, reusing existing children first and cloning
	/// orgin for the rest.
	/// </summary>
	void RefreshHoner(List<Struct.HonorInfo> infos ,UIGrid grid ,UIMedal orgin)
	{
		List<Transform> childs = grid.GetChildList();
		for (int i = 0; i < infos.Count; i++)
		{
			UIMedal model = null;
			if (i >= childs.Count)
			{
				GameObject go = Common.Instantiate<GameObject>(orgin.gameObject);
				Common.AddToParent(go.transform, grid.transform);
				model = go.GetComponent<UIMedal>();
			}
			else
			{
				model = childs[i].gameObject.GetComponent<UIMedal>();
			}
			model.gameObject.SetActive(true);
			model.SetMedal(infos[i]);
		}
		// Surplus children are hidden, not destroyed, so a later call with more entries can reuse
		// them.
		for (int i = infos.Count; i < childs.Count; i++)
		{
			childs[i].gameObject.SetActive(false);
		}
		grid.Reposition();
	}

    /// <summary>
    /// Both teams are sorted by exp with the highest first. The enemy side gets the inverse win
    /// flag, so each row knows whether its own team won.
    /// </summary>
    private void OnPageTwo(List<Struct.BattleResultInfo> mineTeam, List<Struct.BattleResultInfo> enemyTeam, bool win)
    {
        mineTeam.Sort(Sort);
        enemyTeam.Sort(Sort);
        RefreshGrid(mineTeam, teamGridLeft, true, win, youjunTotalHurt);
        RefreshGrid(enemyTeam, teamGridRight, false, !win, dijunTotalHurt);
    }



    /// <summary>
    /// Returns 1 when left has less exp, so higher exp sorts first: 300 comes before 120. Equal exp
    /// returns 0, and List.Sort does not keep the original order for ties.
    /// </summary>
    int Sort(Struct.BattleResultInfo left, Struct.BattleResultInfo right)
    {
        if (left.exp < right.exp)
        {
            return 1;
        }
        if (left.exp > right.exp)
        {
            return -1;
        }
        return 0;
    }

    private void OnPageThree(Struct.BattleResultInfo mine)
    {
        kaiqiang.text = mine.atkFire.ToString();
        mingzhong_and_chuantou.text = string.Format("{0}/{1}", mine.atkHitTarget, mine.atkPenetrate);
        shanghai_and_jihui.text = string.Format("{0}/{1}", mine.brokenEnemyCount, mine.destroyEnemyCount);
        shanghai.text = string.Format("{0}/{1}", mine.hurt, mine.helpHurt);
        found.text = mine.found.ToString();
        chengshougongji.text = mine.defHitSelf.ToString();

        weizhaocheng.text = mine.defUnHurt.ToString();
        chuantou.text = mine.defPenetrate.ToString();
        jidizhanlingdefen.text = mine.atkBasePoint.ToString();

        jidifangshoudefen.text = mine.defBasePoint.ToString();
        // walkDistance is divided by 1000 and shown with three decimals: 12345 becomes "12.345".
        licheng.text = string.Format("{0:F3}", mine.walkDistance / 1000.0f);
    }


    /// <summary>
    /// Groups the hurt records by defUserid, so each target gets one row holding all hits on it.
    /// Each row's Refresh adds into totalList, and the sums then fill totalThreeLables.
    /// </summary>
    public void RefreshGrid(List<Struct.BattleHurtInfo> data, UIGrid grid, Message.BattleResultRsp result)
    {
        List<Transform> childs = grid.GetChildList();
        // One slot per totals label; the array starts at zero on every call, so totals never carry
        // over from a previous refresh.
        int[] totalList = new int[totalThreeLables.Length];

        //分类
        Dictionary<int, List<Struct.BattleHurtInfo>> rmInfo = new Dictionary<int, List<Struct.BattleHurtInfo>>();
        foreach (var item in data)
        {
            if (!rmInfo.ContainsKey(item.defUserid))
            {
                rmInfo.Add(item.defUserid, new List<Struct.BattleHurtInfo>());
            }
            rmInfo[item.defUserid].Add(item);
        }

        int i = 0;
        foreach (var item in rmInfo.Values)
        {

            BattleResultMineItemView model = null;
            if (i >= childs.Count)
            {
                // Cloning the component clones its whole GameObject, which is then put under the
                // grid.
                model = GameObject.Instantiate<BattleResultMineItemView>(this.item);
                Common.AddToParent(model.transform, grid.transform);
            }
            else
            {
                model = childs[i].gameObject.GetComponent<BattleResultMineItemView>();
            }
            model.gameObject.SetActive(true);
            model.Refresh(item, result, totalList);
            i++;
        }
        for (int k = i; k < childs.Count; k++)
        {
            childs[k].gameObject.SetActive(false);
        }
        grid.Reposition();

        // A total of zero is shown as "--" instead of "0".
        for (int k = 0; k < totalThreeLables.Length && k < totalList.Length; k++)
        {
            if (totalList[k] != 0)
            {
                totalThreeLables[k].text = totalList[k].ToString();
            }
            else
            {
                totalThreeLables[k].text = "--";
            }
        }
    }

    /// <summary>
    /// Fills a team grid, wires row clicks to a detail panel and writes the sum of the rows' hurt
    /// to uitotalHurt; for example, rows with 1200 and 800 show "2000".
    /// </summary>
    public void RefreshGrid(List<Struct.BattleResultInfo> data, UIGrid grid, bool left, bool win, UILabel uitotalHurt)
    {
        List<Transform> childs = grid.GetChildList();
        int totalHurt = 0;
        for (int i = 0; i < data.Count; i++)
        {
            BattelResultTeamItemView model = null;
            if (i >= childs.Count)
            {
                model = GameObject.Instantiate<BattelResultTeamItemView>(teamItem);
                Common.AddToParent(model.transform, grid.transform);
            }
            else
            {
                model = childs[i].gameObject.GetComponent<BattelResultTeamItemView>();
            }
            model.gameObject.SetActive(true);
            model.Refresh(data[i], i, win);
            // Rows in the left (own team) grid open viewright, and rows in the right grid open
            // viewleft.
            if (left)
                UIEventListener.Get(model.gameObject).onClick = OnClickRightDetail;
            else
                UIEventListener.Get(model.gameObject).onClick = OnClickLeftDetail;

            totalHurt += data[i].hurt;
        }
        for (int i = data.Count; i < childs.Count; i++)
        {
            childs[i].gameObject.SetActive(false);
        }
        grid.Reposition();

        uitotalHurt.text = totalHurt.ToString();
    }


    /// <summary>
    /// Shows the clicked player's details in viewleft, hides viewright, and moves the single
    /// selection highlight to this row.
    /// </summary>
    void OnClickLeftDetail(GameObject go)
    {
        BattelResultTeamItemView combo = go.GetComponent<BattelResultTeamItemView>();
        viewleft.Refresh(combo.battleResultInfo);
        viewleft.gameObject.SetActive(true);
        viewright.gameObject.SetActive(false);

        if (preSelected != null)
            preSelected.SetActive(false);
        combo.selected.gameObject.SetActive(true);
        preSelected = combo.selected.gameObject;
    }

    /// <summary>
    /// Mirrors OnClickLeftDetail for the other panel: fills and shows viewright, hides viewleft and
    /// moves the highlight.
    /// </summary>
    void OnClickRightDetail(GameObject go)
    {
        BattelResultTeamItemView combo = go.GetComponent<BattelResultTeamItemView>();
        viewright.Refresh(combo.battleResultInfo);
        viewright.gameObject.SetActive(true);
        viewleft.gameObject.SetActive(false);

        if (preSelected != null)
            preSelected.SetActive(false);
        combo.selected.gameObject.SetActive(true);
        preSelected = combo.selected.gameObject;

    }
}

/*
 * Drives the main screen's tank list and the panel for the selected tank. FillterTanks keeps the
 * player's tanks that pass every active group of the static currentFillter bitmask, sorts them
 * with Sort and hands them to RefreshGrid. RefreshTank then fills the panel from the player's
 * current selection: name, experience, rank, item, bullet and equip slots, stat bars, coating and
 * supply panel. It also loads the model through a coroutine. Awake collects slot widgets from
 * UIMain's object map and wires clicks, OnEnable refilters and registers event handlers, Start
 * runs Init, and OnDisable and OnDestroy unregister them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DataWrapper;
using UnityEngine;
using DortaLix;



public class UIMainSelectTank : MonoBehaviour
{
    
    /// <summary>
    /// Bits 0–9 select levels 1–10, bits 10–12 tank types, bits 13–16 the leading digit of the tank
    /// ID and bits 17–18 GType. The bit index also equals the position of the matching toggle in
    /// fillters, so that list must follow this order.
    /// </summary>
    public const int TankLevel1 = 1 << 0;
    public const int TankLevel2 = 1 << 1;
    public const int TankLevel3 = 1 << 2;
    public const int TankLevel4 = 1 << 3;
    public const int TankLevel5 = 1 << 4;
    public const int TankLevel6 = 1 << 5;
    public const int TankLevel7 = 1 << 6;
    public const int TankLevel8 = 1 << 7;
    public const int TankLevel9 = 1 << 8;
    public const int TankLevel10 = 1 << 9;
    public const int TankType1 = 1 << 10;
    public const int TankType2 = 1 << 11;
    public const int TankType3 = 1 << 12;
    public const int TankGuoBie1 = 1 << 13;
    public const int TankGuoBie2 = 1 << 14;
    public const int TankGuoBie3 = 1 << 15;
    public const int TankGuoBie4 = 1 << 16;
    public const int TankGType0 = 1 << 17;
    public const int TankGType1 = 1 << 18;

    public UIScrollView scrollView;

    /// <summary>
    /// coating
    /// </summary>
    public UITexture coatingIcon;
    /// <summary>
    /// Model object shown by the warehouse camera, set by WaitForTankGameObject and cleared on
    /// disable or destroy; Init reloads the model only while this is null.
    /// </summary>
    public static GameObject currentTank = null;

    /// <summary>
    /// 用来显示多种已经拥有的坦克模型的UIGrid
    /// </summary>
    public UIGrid tankGrid;

    public MainSelectTankItemView currentTankUI;


    public GameObject btn_Choose = null;
    public UILabel lb_tankName = null;
    public UILabel lb_tankLv = null;

    public UILabel lb_cur_exp = null;
    public GameObject btn_upgrade = null;
    public GameObject btn_coating = null;

    /// <summary>
    /// Filter toggles: the toggle at index i flips bit i of currentFillter, and its first child is
    /// the checkmark shown while that bit is set.
    /// </summary>
    public List<GameObject> fillters = new List<GameObject>();
    /// <summary>
    /// Timer actions keyed by tankId; TankRepairRsp stops and removes the entry of a tank whose
    /// update arrives.
    /// </summary>
    public Dictionary<int, DortaLix.Action> times = new Dictionary<int, DortaLix.Action>();

    private List<PlayerTank> tanks = new List<PlayerTank>();



    public UISprite nofitter;
    public UIButton modelSelect;
    public UILabel modelLabel;
    public MainSelectTankItemView item;
    public MainSelectTankScrollView view;
    /// <summary>
    /// Static, so the chosen filter bits outlive this component and are restored onto the toggles
    /// in Awake.
    /// </summary>
    public static int currentFillter = 0;
    public static UIMainSelectTank instance;
    protected bool inited;
    private TankStateMessage tss;
    private UIObjectMap map;
    /// <summary>
    /// Slot widgets looked up by name in Awake, three per list; slot i shows entry i of the
    /// matching data list.
    /// </summary>
    List<GameObject> tankEquipSettings = new List<GameObject>();
    List<GameObject> costItems = new List<GameObject>();
    List<GameObject> selectItems = new List<GameObject>();
    List<GameObject> bulletItems = new List<GameObject>();
    /// <summary>
    /// Reused by every SetBulletItems call: cleared, refilled from the current gun and left sorted
    /// by price.
    /// </summary>
    public List<BulletSetting> settings = new List<BulletSetting>();

    private void OnClickFillter(GameObject go)
    {
        // The toggle's list position is the bit it controls, e.g. the fourth toggle (index 3)
        // flips TankLevel4.
        var index = fillters.IndexOf(go);

        if ((currentFillter & (1 << index)) > 0)
        {//open to off
            go.transform.GetChild(0).gameObject.SetActive(false);
            currentFillter &= ~(1<<index);
        }
        else
        {//close to open
            go.transform.GetChild(0).gameObject.SetActive(true);
            currentFillter |=  (1<<index);
        }

        // Reapplies filtering at once so the grid matches the new mask.
        FillterTanks();
    }

    /// <summary>
    /// Within a group the set bits are ORed, across groups they are ANDed, and a group with no bits
    /// set accepts every tank. E.g. currentFillter = TankLevel5 | TankType2 (0x810) keeps a tank
    /// only if its Level is 5 and its Type is 2, whatever its ID and GType.
    /// </summary>
    public void FillterTanks()
    {
        // Switches UIMain's open-state label between two localized keys depending on whether any
        // filter bit is set.
        if (currentFillter == 0)
        {
            if (UIMain.instance)
            {
                UIMain.instance.lableOpenState.text = Common.Localized("关闭");
            }
        }
        else
        {
            if (UIMain.instance)
            {
                UIMain.instance.lableOpenState.text = Common.Localized("打开");
            }
        }

        // These locals shadow the tanks and tss fields, which this method leaves untouched.
        var tanks = new List<PlayerTank>();
        var tss = new TankStateMessage();

        DataWrapper.PlayerTank tank;
        foreach (var _tank in Player.instance.tanks)
        {

            tank = null;
            tank = _tank;
            // 0x3ff covers the ten level bits; when none of them is set the level test passes.
            if (
                ((currentFillter & TankLevel1) > 0 && tank.data.Level == 1) ||
                ((currentFillter & TankLevel2) > 0 && tank.data.Level == 2) ||
                ((currentFillter & TankLevel3) > 0 && tank.data.Level == 3) ||
                ((currentFillter & TankLevel4) > 0 && tank.data.Level == 4) ||
                ((currentFillter & TankLevel5) > 0 && tank.data.Level == 5) ||
                ((currentFillter & TankLevel6) > 0 && tank.data.Level == 6) ||
                ((currentFillter & TankLevel7) > 0 && tank.data.Level == 7) ||
                ((currentFillter & TankLevel8) > 0 && tank.data.Level == 8) ||
                ((currentFillter & TankLevel9) > 0 && tank.data.Level == 9) ||
                ((currentFillter & TankLevel10) > 0 && tank.data.Level == 10) ||
                ((currentFillter & 0x3ff) == 0)
                )
            {
                // 0x1c00 is bits 10–12, the three type bits.
                if (
                    ((currentFillter & TankType1) > 0 && tank.data.Type == 1) ||
                    ((currentFillter & TankType2) > 0 && tank.data.Type == 2) ||
                    ((currentFillter & TankType3) > 0 && tank.data.Type == 3) ||
                    ((currentFillter & 0x1c00) == 0)
                    )
                {
                    // Only the first character of the decimal ID is compared: 1, 3, 4 or 5 for the
                    // four bits; 0x1e000 is bits 13–16. A tank whose ID starts with any other
                    // digit is dropped whenever one of these bits is set.
                    if (
                        ((currentFillter & TankGuoBie1) > 0 && tank.data.ID.ToString().Substring(0, 1) == "1") ||
                        ((currentFillter & TankGuoBie2) > 0 && tank.data.ID.ToString().Substring(0, 1) == "3") ||
                        ((currentFillter & TankGuoBie3) > 0 && tank.data.ID.ToString().Substring(0, 1) == "4") ||
                        ((currentFillter & TankGuoBie4) > 0 && tank.data.ID.ToString().Substring(0, 1) == "5") ||
                        ((currentFillter & 0x1e000) == 0)
                        )
                    {
                        // TankGType0 additionally needs isElite(); 0x60000 is bits 17–18.
                        if (
                            ((currentFillter & TankGType0) > 0 && tank.data.GType == 0 && tank.isElite()) ||
                            ((currentFillter & TankGType1) > 0 && tank.data.GType == 1) ||
                            ((currentFillter & 0x60000) == 0)
                            )
                        {
                            tanks.Add(tank);
                        }
                    }
                }
            }
        }


        tss.tanks = tanks;
        // Sorted here because RefreshGrid only sorts when it is given null.
        tss.tanks.Sort(Sort);
        RefreshGrid(tss);
    }



    /// <summary>
    /// Reached only after Init registered it for region changes; rebuilds the unfiltered list and
    /// the selected tank panel.
    /// </summary>
    void EventHandle(GameEventType e, params object[] args)
    {
        switch (e)
        {
            case GameEventType.GameSetting_ChangeRegion:
                {
                    // null makes RefreshGrid show every tank, not the filtered set.
                    RefreshGrid(null);
                    RefreshTank(currentTankID);
                }
                break;           
        }
    }

    /// <summary>
    /// Logs when the selection is null or has id 0 but still returns currentSelectedTankID, so
    /// callers get whatever Player reports.
    /// </summary>
    public static int currentTankID
    {
        get
        {
            if (Player.instance.currentSelectedTank == null)
            {
                NetLog.GetInstance().Log("player current selected tank is null");
            }
            else if (Player.instance.currentSelectedTank.id == 0)
            {
                NetLog.GetInstance().Log("player current selected tank is 0");
            }
            return Player.instance.currentSelectedTankID;
        }
    }

    /// <summary>
    /// Called from Start, after Awake and the first OnEnable; setting inited lets later OnEnable
    /// calls run RefreshTank.
    /// </summary>
    protected void Init()
    {
        inited = true;

        UIEventListener.Get(btn_coating).onClick = this.OnCoatingTank;
        
        Singleton<EventManager>.Instance.Reg(GameEventType.GameSetting_ChangeRegion, EventHandle);

        // Fills the panel only when no model is shown yet and a tank is selected.
        if (currentTank == null && Player.instance.currentSelectedTank != null)
        {
            RefreshTank(Player.instance.currentSelectedTank.id);
        }
    }

    /// <summary>
    /// Tracks which way the filter panel tween last played; starts closed.
    /// </summary>
    bool openFitter = false;
    /// <summary>
    /// Each click flips openFitter and plays the filter panel's TweenPosition forward to open it or
    /// in reverse to close it.
    /// </summary>
    private void OnClickFitterView(GameObject go)
    {
        openFitter = !openFitter;
        if (openFitter)
        {
            var tween = UIMain.instance.fillterPanel.GetComponent<TweenPosition>();
            tween.PlayForward();
            tween.ResetToBeginning();
            tween.enabled = true;
        }
        else
        {
            var tween = UIMain.instance.fillterPanel.GetComponent<TweenPosition>();
            tween.PlayReverse();
            tween.ResetToBeginning();
            tween.enabled = true;
        }
       
    }


    /// <summary>
    /// The page parameter picks the tab of the battle item setting scenario: 0 for battle items, 1
    /// for cost items (OnClickCostItem), 2 for bullets (OnClickBulletItem).
    /// </summary>
    private void OnClickSelectItem(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.battle_item_setting,new Parameters("page=0"));
    }
    private void OnClickBulletItem(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.battle_item_setting, new Parameters("page=2"));
    }
    private void OnClickCostItem(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.battle_item_setting, new Parameters("page=1"));
    }
    private void OnCoatingTank(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.tankCoating);
    }

    protected void CreateRadior()
    {
    }

    /// <summary>
    /// BattleItemSetRsp handler; ignores its arguments and reloads the slots of the current
    /// selection.
    /// </summary>
    void OnBattleItemSet(GameEventType e, params object[] args)
    {
        SetBattleItems(playerTank.tankId);
    }
    /// <summary>
    /// Comparison for List.Sort: the current selection first, then larger selectTime, then higher
    /// level, then lower id. E.g. two tanks with equal selectTime and level, ids 3 and 5, sort as 3
    /// then 5. Reads Player.instance.currentSelectedTank.id, so a selection must exist whenever it
    /// runs.
    /// </summary>
    int Sort(PlayerTank left, PlayerTank right)
    {
        //当前选中的排第一个
        if (left.id == Player.instance.currentSelectedTank.id && left.id != right.id)
        {
            return -1;
        }

        if (right.id == Player.instance.currentSelectedTank.id && left.id != right.id)
        {
            return 1;
        }

        //按入库时间排序
        if (left.selectTime > right.selectTime)
        {
            return -1;
        }
        else if (left.selectTime < right.selectTime)
        {
            return 1;
        }

        //比等级
        else if (left.level > right.level)
        {
            return -1;
        }
        else if (left.level < right.level)
        {
            return 1;
        }

        //比ID
        else if (left.id > right.id)
        {
            return 1;
        }
        else if (left.id < right.id)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// null means the player's full, unfiltered tank list, sorted here; a non-null message is drawn
    /// as given, so callers sort it first.
    /// </summary>
    private void RefreshGrid(TankStateMessage tss)
    {
        if (tss == null) {
            tss = new TankStateMessage();
            tss.tanks = DataWrapper.Player.instance.tanks;

            tss.tanks.Sort(Sort);
        }

       
        // Adds a MainSelectTankScrollView when none is assigned.
        if (!view)
        {
            view = gameObject.AddComponent<MainSelectTankScrollView>();
        }

        UIController.Refresh<MainSelectTankItemView, PlayerTank>(tankGrid, tss.tanks,item,this);
    }
    /// <summary>
    /// 状态更新刷新列表
    /// </summary>
    /// <param name="e"></param>
    /// <param name="args"></param>
    private void TankStateUpdateRsp(GameEventType e, params object[] args)
    {
        if (args != null && args.Length == 1)
        {
            if (args[0] is TankStateMessage)
            {
                var tsm = args[0] as TankStateMessage ;
                tsm.tanks.Sort(Sort);
                RefreshGrid(tsm);
            }
        }
    }

    /// <summary>
    /// TankInfoUpdateRsp handler for a single PlayerTank: stops and drops any pending timer for
    /// that tank, then refreshes its grid cell and, when it is the current selection, the whole
    /// panel.
    /// </summary>
    private void TankRepairRsp(GameEventType e, params object[] args)
    {
        if (args != null && args.Length == 1)
        {
            if (args[0] is DataWrapper.PlayerTank)
            {
                var pt = args[0] as DataWrapper.PlayerTank;
                DortaLix.Action time ;
                if (!times.ContainsKey(pt.tankId))
                {
                    Debug.Log("tank repair | update rsp");
                }
                else
                {
                     time = times[pt.tankId];
                    Singleton<Timer>.Instance.Stop(time);
                    times.Remove(pt.tankId);
                    time = null;
                    Debug.Log("tank skip rsp");
                }

                var objs = tankGrid.GetChildList();

                foreach (var item in objs)
                {
                    // Grid cells are matched by GameObject name against the tankId string; only
                    // the first match is refreshed.
                    if (item.gameObject.name == pt.tankId.ToString())
                    {
                        item.GetComponent<MainSelectTankItemView>().Refresh(pt);

                        if (pt.tankId == currentTankID)
                        {
                            RefreshTank(currentTankID);
                        }
                        break;
                    }
                }
            }
        }
    }


    /// <summary>
    /// 设置装备
    /// </summary>
    /// <param name="tankId"></param>
    public void SetTankEquipSettings(int tankId)
    {
        // All icons are hidden first, so slots without a positive id stay empty.
        foreach (var item in tankEquipSettings)
        {
            item.GetComponent<TankEquipSettingsItemView>().icon.gameObject.SetActive(false);
        }

        var settings = Player.instance.FindTank(tankId).detail.equip;
        if (settings != null)
        {
            // Entry i fills slot i, so the equip list may hold no more entries than the three
            // slots collected in Awake; an id of 0 or less clears that slot's data.
            for (int i = 0; i < settings.Count; i++)
            {
                var itemid = settings[i];
                var item = tankEquipSettings[i].GetComponent<TankEquipSettingsItemView>();
                if (itemid > 0)
                {
                    item.data = Table.TankEquip.Get((uint)itemid);
                    // The equip id itself is the sprite name.
                    item.icon.spriteName = itemid.ToString();
                    item.icon.gameObject.SetActive(true);
                }
                else
                {
                    item.data = null;
                }
            }
        }
    }
    
    /// <summary>
    /// 设置消耗品
    /// </summary>
    /// <param name="tankId"></param>
    public void SetCostItems(int tankId)
    {
        foreach (var item in costItems)
        {
            item.GetComponent<UIMainBattleItemView>().icon.gameObject.SetActive(false);
        }

        // null, when no cost items are stored for this tank, leaves every slot hidden.
        var itemPage2 = Player.instance.battleItems.FindTankCostItems(tankId);
        if (itemPage2 != null)
        {
            for (int i = 0; i < itemPage2.nums.Count; i++)
            {
                var itemid = itemPage2.nums[i];
                var item = costItems[i].GetComponent<UIMainBattleItemView>();
                if (itemid > 0)
                {
                    item.item = Table.BattleItem.Get((uint)itemid);
                    item.icon.spriteName = Table.BattleItem.Get((uint)itemid).Icon;
                    item.icon.gameObject.SetActive(true);
                }
                else
                {
                    item.item = null;
                }
            }
        }
    }

    /// <summary>
    /// 设置战斗道具
    /// </summary>
    /// <param name="tankId"></param>
    public void SetBattleItems(int tankId)
    {
        foreach (var item in selectItems)
        {
            item.GetComponent<UIMainBattleItemView>().icon.gameObject.SetActive(false);
        }

        var itemPage1 = Player.instance.battleItems.FindTankBattleItems(tankId);
        if (itemPage1 != null)
        {
            // Same slot rule as SetCostItems: entry i goes to slot i, and ids above 0 show the
            // BattleItem table icon.
            for (int i = 0; i < itemPage1.nums.Count; i++)
            {
                var itemid = itemPage1.nums[i];
                var item = selectItems[i].GetComponent<UIMainBattleItemView>();
                if (itemid > 0)
                {
                    item.item = Table.BattleItem.Get((uint)itemid);
                    item.icon.spriteName = Table.BattleItem.Get((uint)itemid).Icon;
                    item.icon.gameObject.SetActive(true);
                }
                else
                {
                    item.item = null;
                }
            }
        }
    }
    /// <summary>
    /// Builds one BulletSetting per bullet type of the gun and shows them in the bullet slots by
    /// descending price. It also marks the tank zeroArmor when no bullet count is above 0.
    /// </summary>
    public void SetBulletItems(PlayerTank tank, int gunid)
    {
        var tcg = Table.TankComponentGun.Get((uint)gunid);

        // ApplyBulletType and BulletPrice are parallel '|' lists in which types[i] costs nums[i],
        // so BulletPrice needs at least as many numeric entries as there are types.
        string[] types = tcg.ApplyBulletType.Split('|');
        string[] nums = tcg.BulletPrice.Split('|');

        // Counts are read for currentTankID, whatever tank is passed in.
        var itemPage3 = Player.instance.bulletSetting.FindInfo(currentTankID);

        settings.Clear();
        for (int i = 0; i < types.Length; i++)
        {
            var bs = new BulletSetting();
            bs.index = i;
            // A missing setting or a shorter count list gives 0 for that position.
            bs.num = (itemPage3 == null || itemPage3.nums.Count <= i) ? 0 : itemPage3.nums[i];
            bs.price = int.Parse(nums[i]);
            bs.type = types[i];
            settings.Add(bs);
        }

        
        // The negated comparison sorts by price descending, while index keeps the original
        // position. E.g. types "AP|HE" with prices "0|100" show HE first, then AP.
        settings.Sort((x, y) => { return -x.price.CompareTo(y.price); });

        for (int i = 0; i < settings.Count; i++)
        {
            UIMainBattleItemView item = bulletItems[i].GetComponent<UIMainBattleItemView>();
            var type = settings[i].type;
            // Types other than these four keep whatever sprite the slot already had.
            if (type == "AP")
            {
                item.icon.spriteName = "ap1";
            }
            if (type == "APCR")
            {
                item.icon.spriteName = "apcr";
            }
            if (type == "HE")
            {
                item.icon.spriteName = "he";
            }
            if (type == "HEAT")
            {
                item.icon.spriteName = "heat";
            }
            item.num.text = settings[i].num.ToString();
            item.gameObject.SetActive(true);
        }
        // Slots beyond the gun's type count are hidden; a gun with more than three types would not
        // fit the slots.
        for (int i = settings.Count; i < bulletItems.Count; i++)
        {
            bulletItems[i].gameObject.SetActive(false);
        }

        // The effect and the zeroArmor state are on when there is no stored setting or every count
        // is 0 or less.
        if (itemPage3 != null)
        {
            bool zero = true;
            for (int i = 0; i < itemPage3.nums.Count; i++)
            {
                var itemid = itemPage3.nums[i];
                if (itemid > 0)
                    zero = false;
            }
            if (zero)
            {
                effect.gameObject.SetActive(true);
                tank.SetState(PlayerTank.State.zeroArmor, true);
            }
            else
            {
                effect.gameObject.SetActive(false);
                tank.SetState(PlayerTank.State.zeroArmor, false);
            }
        }
        else
        {
            effect.gameObject.SetActive(true);
            tank.SetState(PlayerTank.State.zeroArmor, true);
        }
    }

    /// <summary>
    /// 显示坦克信息
    /// </summary>
    protected void ShowTankRadior()
    {

        ///////////////////////////火力 穿深 防御 生存 机动 
        var array = new Vector3(0, 0, 140.0f);

        if (radiorMesh != null)
        {
            // Each of axes 1–5 gets (0, 0, 14), i.e. 140 scaled by 0.1, the same for every tank.
            TankPropertyRadior mesh = radiorMesh.GetComponent<TankPropertyRadior>();

            mesh.SetVector(1, array * 0.1f);
            mesh.SetVector(2, array * 0.1f);
            mesh.SetVector(3, array * 0.1f);
            mesh.SetVector(4, array * 0.1f);
            mesh.SetVector(5, array * 0.1f);
        }
    }








    /// <summary>
    /// 放在里面是为了可以随时更新~
    /// </summary>
    static DataWrapper.PlayerTank playerTank
    {
        // Reads Player.instance.currentSelectedTank on every access and caches it in _playerTank;
        // a null selection is logged but still returned.
        get
        {
            _playerTank = Player.instance.currentSelectedTank;
            if (_playerTank == null)
            {
                Debug.LogError("current tank null");
            }
            return _playerTank;
        }    
    }

    GameObject radiorMesh;
    public static DataWrapper.PlayerTank _playerTank;
    public GameObject effect;
    public static bool quickUpgrade = false;
    public void RefreshTank(int tankID)
    {

        // Every value below comes from playerTank, the player's current selection; the model is
        // loaded hidden while that tank is in battle (show = !isInBattle).
        UIMain.instance.BindCrew(playerTank);

        //设置模型名字
        LoadTank(playerTank.id, !playerTank.isInBattle());

        lb_tankName.text = String.Format("{0}({1})", playerTank.data.Name, Table.Tank.GetCountryName(playerTank.data.ID));

        lb_cur_exp.text = playerTank.detail.DevExp.ToString();
        playerTank.SetRank(lb_tankLv);
        ShowTankRadior();
        SetBattleItems(playerTank.tankId);
        SetBulletItems(playerTank,playerTank.gun.id);
        SetCostItems(playerTank.tankId);
        SetTankEquipSettings(playerTank.tankId);


        //刷新坦克统计选项
        UpdateTankStatistic(playerTank);
        //刷新坦克是否超重提示
        UIMainTankUpgrades.instance.Refresh();

        RefreshCoating();

        Common.HideLoading();

        RefreshTankSupply();

        // These sub-panels may not exist yet, hence the null checks.
        if (UIMainTankStates.instance != null)
        {
            UIMainTankStates.instance.Refresh(playerTank);           
        }
        if (UIMainTankTasks.instance != null)
        {
            UIMainTankTasks.instance.SetTank(playerTank.id);
        }
    }


    /// <summary>
    /// While the current tank is in battle the supply panel is drawn at half alpha and its
    /// BoxColliders are disabled, so its widgets stop taking clicks; otherwise both are restored.
    /// </summary>
    public void RefreshTankSupply()
    {
        if (playerTank.isInBattle())
        {
            UIMain.instance.goTankSupply.GetComponent<UIWidget>().alpha = 0.5f;
            var cs = UIMain.instance.goTankSupply.GetComponentsInChildren<BoxCollider>();
            foreach (var item in cs)
            {
                if (item.enabled)
                {
                    item.enabled = false;
                }
            }

        }
        else
        {
            UIMain.instance.goTankSupply.GetComponent<UIWidget>().alpha = 1f;
            var cs = UIMain.instance.goTankSupply.GetComponentsInChildren<BoxCollider>();
            foreach (var item in cs)
            {
                if (!item.enabled)
                {
                    item.enabled = true;
                }
            }
        }
    }






    /// <summary>
    /// 更新状态条目（炮  甲  速  藏）
    /// </summary>
    public void UpdateTankStatistic(PlayerTank playerTank)
    {
        // Children 0–3 of tankStatistic are the fire power, defense, mobility and hide bars; each
        // needs a UIObjectMap whose progress entry holds a UISpriteFill.
        Transform tankStat = UIMain.instance.tankStatistic;

        tankStat.GetChild(0).GetComponent<UIObjectMap>().Get("progress").GetComponent<UISpriteFill>().fillAmount = TankStatistic.GetFirePowerStrength(playerTank);
        tankStat.GetChild(1).GetComponent<UIObjectMap>().Get("progress").GetComponent<UISpriteFill>().fillAmount = TankStatistic.GetDefenseStrength(playerTank);
        tankStat.GetChild(2).GetComponent<UIObjectMap>().Get("progress").GetComponent<UISpriteFill>().fillAmount = TankStatistic.GetMobilityStrength(playerTank);
        tankStat.GetChild(3).GetComponent<UIObjectMap>().Get("progress").GetComponent<UISpriteFill>().fillAmount = TankStatistic.GetHideStrength(playerTank);
    }

    /// <summary>
    /// The model appears asynchronously; WaitForTankGameObject finishes the setup once the
    /// warehouse camera reports its target.
    /// </summary>
    public void LoadTank(int tankID, bool show)
    {
        UIWareHouseTankCamera.LoadTank(tankID, show);

        StartCoroutine(WaitForTankGameObject());
    }

    /// <summary>
    /// Polls once per frame until the camera instance and its target exist. It then makes the
    /// model's Rigidbody kinematic and applies the current selection's first non-zero coating, or 0
    /// when all are zero.
    /// </summary>
    IEnumerator WaitForTankGameObject()
    {
        while (UIWareHouseTankCamera.instance == null)
        {
            yield return null;
        }
        while (UIWareHouseTankCamera.instance.target == null)
        {
            yield return null;
        }

        currentTank = UIWareHouseTankCamera.instance.target;
        currentTank.GetComponent<Rigidbody>().isKinematic = true;

        int coatignID = 0;

        foreach (var i in DataWrapper.Player.instance.currentSelectedTank.detail.coating)
        {
            if (i != 0)
            {
                coatignID = i;
                break;
            }
        }

        TankFactory.ApplyCoating(currentTank, (ushort)coatignID, true);

        
    }

   

    /// <summary>
    /// Clears the static model reference and removes the event handlers while the panel is hidden.
    /// </summary>
    void OnDisable()
    {
        currentTank = null;
        UnReg();
    }

    /// <summary>
    /// Removes all eight handlers, including the region-change handler that Init registered.
    /// </summary>
    void UnReg()
    {
        Singleton<EventManager>.Instance.UnReg(GameEventType.CostItemSetRsp, OnCostItemSet);
        Singleton<EventManager>.Instance.UnReg(GameEventType.BattleItemSetRsp, OnBattleItemSet);
        Singleton<EventManager>.Instance.UnReg(GameEventType.ChangeSelectBattleTankSuccess, OnPlayerChangeBattleTankSucess);
        Singleton<EventManager>.Instance.UnReg(GameEventType.BulletSetting, OnBulletItemSet);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankInfoUpdateRsp, TankRepairRsp);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankListUpdateRsp, TankStateUpdateRsp);
        Singleton<EventManager>.Instance.UnReg(GameEventType.GameSetting_ChangeRegion, EventHandle);
        Singleton<EventManager>.Instance.UnReg(GameEventType.TankEquipSetRsp,OnTankEquipSettings);
    }
    /// <summary>
    /// Refreshes only when the event carries at least one argument.
    /// </summary>
    void OnPlayerChangeBattleTankSucess(GameEventType e, params object[] args)
    {
        if (e == GameEventType.ChangeSelectBattleTankSuccess && args != null && args.Length > 0)
        {
            RefreshTank(currentTankID);
        }
    }
    /// <summary>
    /// Also clears the static instance so no caller reaches a destroyed panel.
    /// </summary>
    void OnDestroy()
    {
        currentTank = null;
        UnReg();
        instance = null;
    }

    /// <summary>
    /// Runs before OnEnable and needs UIMain.instance, since the slot widgets come from its object
    /// map.
    /// </summary>
    void Awake()
    {

        for (int i = 0; i < fillters.Count; i++)
        {
            UIEventListener.Get(fillters[i].gameObject).onClick = this.OnClickFillter;
            // Restores each checkmark from the static mask, e.g. with bit 0 set the first toggle
            // shows as checked.
            fillters[i].transform.GetChild(0).gameObject.SetActive((currentFillter & (1 << i)) > 0);
        }

        // The no-filter button unchecks every toggle, clears the mask and shows the full list.
        UIEventListener.Get(nofitter.gameObject).onClick = delegate(GameObject go)
        {
            foreach (var item in fillters)
            {
                item.transform.GetChild(0).gameObject.SetActive(false);
            }
            currentFillter = 0;
            RefreshGrid(null);
        };


        instance = this;


        map = UIMain.instance.map;

        // These map keys must exist under exactly these names; the order of adding is the slot
        // index used by the Set methods.
        selectItems.Add(map.Get("selectItem0"));
        selectItems.Add(map.Get("selectItem1"));
        selectItems.Add(map.Get("selectItem2"));

        bulletItems.Add(map.Get("bulletItem1"));
        bulletItems.Add(map.Get("bulletItem2"));
        bulletItems.Add(map.Get("bulletItem3"));

        costItems.Add(map.Get("costtItem1"));
        costItems.Add(map.Get("costtItem2"));
        costItems.Add(map.Get("costtItem3"));

        tankEquipSettings.Add(map.Get("tankEquipItem1"));
        tankEquipSettings.Add(map.Get("tankEquipItem2"));
        tankEquipSettings.Add(map.Get("tankEquipItem3"));

        foreach (var item in selectItems)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickSelectItem;
        }
        foreach (var item in bulletItems)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickBulletItem;
        }
        foreach (var item in costItems)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickCostItem;
        }
        foreach (var item in tankEquipSettings)
        {
            UIEventListener.Get(item.gameObject).onClick = OnClickTankEquipItem;
        }

        // The zero-bullet warning starts hidden until SetBulletItems decides.
        effect.gameObject.SetActive(false);

        if (UIMain.instance)
        {
            UIEventListener.Get(UIMain.instance.openFittler.gameObject).onClick = this.OnClickFitterView;

        }
    }

    private void OnClickTankEquipItem(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.tankEquipSettings);


    }

    void OnSelectGameMode(GameObject go)
    {
        SystemLoader.LoadScenerio(EScenario.battleMode);
    }

    /// <summary>
    /// 刷新涂装
    /// </summary>
    void RefreshCoating()
    {
        // Uses the first non-zero coating id of the current selection to load Coating/ plus
        // CoatingRes into coatingIcon; with no selection or only zero ids the texture is cleared.
        if (Player.instance.currentSelectedTank != null)
        {
            foreach (var i in DataWrapper.Player.instance.currentSelectedTank.detail.coating)
            {
                if (i != 0)
                {
                    var data =Table.TankCoating.Get((ushort)i);
                    coatingIcon.mainTexture = Common.LoadResource("Coating/" + data.CoatingRes,this) as Texture;
                    return;
                }
            }
        }
        coatingIcon.mainTexture = null;
    }

    /// <summary>
    /// Refilters first so the grid reflects currentFillter on every show; RefreshTank runs only
    /// once Init has set inited. Sort needs a selected tank, so one must exist when this runs.
    /// </summary>
    void OnEnable()
    {
        FillterTanks();

        if (inited)
        {
            RefreshTank(currentTankID);
        }

        // Handlers registered here are removed by UnReg in OnDisable, keeping one registration per
        // enable.
        Singleton<EventManager>.Instance.Reg(GameEventType.BattleItemSetRsp, OnBattleItemSet);
        Singleton<EventManager>.Instance.Reg(GameEventType.CostItemSetRsp, OnCostItemSet);
        Singleton<EventManager>.Instance.Reg(GameEventType.TankEquipSetRsp, OnTankEquipSettings);
        Singleton<EventManager>.Instance.Reg(GameEventType.BulletSetting, OnBulletItemSet);
        Singleton<EventManager>.Instance.Reg(GameEventType.ChangeSelectBattleTankSuccess, OnPlayerChangeBattleTankSucess);
        Singleton<EventManager>.Instance.Reg(GameEventType.TankInfoUpdateRsp, TankRepairRsp);
        Singleton<EventManager>.Instance.Reg(GameEventType.TankListUpdateRsp, TankStateUpdateRsp);
    }

    /// <summary>
    /// These handlers ignore their arguments and reload from the current selection.
    /// </summary>
    void OnTankEquipSettings(GameEventType e, params object[] args)
    {
        SetTankEquipSettings(playerTank.tankId);
    }

    void OnCostItemSet(GameEventType e, params object[] args)
    {
        SetCostItems(playerTank.tankId);
    }

    void OnBulletItemSet(GameEventType e, params object[] args)
    {
        SetBulletItems(playerTank, playerTank.gun.id);
    }

    /// <summary>
    /// Start runs after Awake and the first OnEnable, so Init's RefreshTank is the panel's first
    /// fill.
    /// </summary>
    void Start()
    {
        Init();
    }

   


    /// <summary>
    /// One bullet type of the current gun: type name, stored count, position in the gun's list and
    /// price from BulletPrice.
    /// </summary>
    public class BulletSetting
    {
        public string type;
        public int num;
        public int index;
        public int price;
    }
}

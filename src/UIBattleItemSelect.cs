/*
 * Drives the supply screen for the selected tank across three pages: battle items, cost items and
 * bullet loadout. BattleItemSelectView owns two BattleItemDetailView tabs. It fills each tab with
 * the matching table items through RefreshItems and with the tank's saved slots through
 * RefreshBattleItems, and it builds the bullet rows itself. A tab keeps the chosen slot
 * (battleItemIndex) and the chosen grid entry (currentRightView) in step. SendMsg sends the whole
 * slot list with one slot changed, and server replies come back as game events that refresh the
 * page.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using DortaLix;
using UnityStandardAssets.ImageEffects;
using DataWrapper;
using Message;

/// <summary>
/// One slot-editing tab: a row of slots holding the tank's saved items, a grid of candidate items,
/// and a detail panel that prices the change. type 0 edits battle items and type 1 edits cost
/// items; type picks which saved list is read and sent.
/// </summary>
public class BattleItemDetailView : MonoBehaviour
{
    [Header("物品设置")]
    public UIScrollView view;
    public UIGrid grid;
    public GameObject item;
    public BattleItemSelectViewItem currentRightView;
    public UISprite battleItemIcon;
    public UILabel battleItemName;
    public UILabel battleItemDetail;
    public UISprite battleItemAuto;
    public GameObject right;
    public GameObject wrong;
    public GameObject battleItemBuy;
    public UILabel battleItem;
    public UILabel battleItemMoney;
    public DataWrapper.PlayerTank tank;
    /// <summary>
    /// Slot objects in display order; slot i shows saved nums[i], and its index here is the index
    /// written into the sent list.
    /// </summary>
    public List<GameObject> leftItemGos = new List<GameObject>();
    /// <summary>
    /// Index into leftItemGos of the highlighted slot, set by both selection handlers and read by
    /// SendMsg.
    /// </summary>
    private int battleItemIndex = -1;
    int type;
    /// <summary>
    /// True only while OnSend runs, so SendMsg leaves every slot as saved.
    /// </summary>
    private bool autoOnly;

    private bool auto = true;
    List<UIMainBattleItemView> leftItems = new List<UIMainBattleItemView>();
    List<BattleItemSelectViewItem> rightItems = new List<BattleItemSelectViewItem>();

    private UIMainBattleItemView currentLeftView;

    /// <summary>
    /// Fills the detail panel for putting rightItem into a slot that holds leftItem. When the slot
    /// holds a different item, the button offers a replacement priced at the difference. Otherwise
    /// the panel shows the full price, as a refund when have is true and as a payment when it is
    /// not. The description follows in both cases.
    /// </summary>
    public void SetDetail(Table.BattleItem leftItem, Table.BattleItem rightItem, bool have = false)
    {
        uint level = (uint)Player.instance.currentSelectedTank.level;
        if (leftItem != null && leftItem.ID != rightItem.ID)
        {
            battleItem.text = Common.Localized("补差价");
            battleItemIcon.spriteName = rightItem.Icon;
            battleItemName.text = rightItem.Name;
            battleItemBuy.GetComponentInChildren<UILabel>().text = Common.Localized("替换");
            // Price difference at the tank's level: replacing a 30 item with a 50 one shows +20 in
            // green, the reverse shows -20 in red, and equal prices show 0 in green.
            int m = (int)(rightItem.GetBuyPrice(level) - leftItem.GetBuyPrice(level));
            if (m > 0)
            {
                battleItemBuy.GetComponent<UISprite>().color = Color.green;
                battleItemMoney.text = "+" + m.ToString();
            }
            else if (m < 0)
            {
                battleItemBuy.GetComponent<UISprite>().color = Color.red;
                battleItemMoney.text = m.ToString();
            }
            else
            {
                battleItemBuy.GetComponent<UISprite>().color = Color.green;
                battleItemMoney.text = m.ToString();
            }
        }
        else
        {
            battleItemIcon.spriteName = rightItem.Icon;
            battleItemName.text = rightItem.Name;

            battleItemMoney.text = rightItem.GetBuyPrice(level).ToString();
            if (have)
            {
                battleItem.text = Common.Localized("退款");
                battleItemBuy.GetComponent<UISprite>().color = Color.red;
                battleItemBuy.GetComponentInChildren<UILabel>().text = Common.Localized("退款");
            }
            else
            {
                battleItem.text = Common.Localized("付款");
                battleItemBuy.GetComponent<UISprite>().color = Color.green;
                battleItemBuy.GetComponentInChildren<UILabel>().text = Common.Localized("付款");
            }
        }

        string ret = string.Empty;
        // An EffectValue of "0" marks a description without placeholders; otherwise its
        // ';'-separated parts fill Des's {0}, {1}... in order.
        if (rightItem.EffectValue != "0")
        {
            string[] vals = rightItem.EffectValue.Split(';');
            ret += string.Format(rightItem.Des, vals) + "\n";
        }
        else
        {
            ret += rightItem.Des + "\n";
        }

        if (rightItem.CD > 0)
            ret += string.Format(Common.Localized("使用CD{0}秒") + "\n", rightItem.CD);
        if (rightItem.LastTime > 0)
            ret += string.Format(Common.Localized("持续时间{0}秒") + "\n", rightItem.LastTime);
        if (rightItem.MultiUsed > 0)
            ret += string.Format(Common.Localized("战斗中可以多次使用") + " \n");
        // ApplyCountry counts from 1, so 1 selects the first name in ts.
        if (rightItem.ApplyCountry > 0)
        {
            string[] ts = new string[] { Common.Localized("德国"), Common.Localized("日本"), Common.Localized("英国"), Common.Localized("苏联"), Common.Localized("美国") };

            ret += string.Format(Common.Localized("只适用{0}") + "\n", ts[rightItem.ApplyCountry - 1]);
        }

        battleItemDetail.text = ret;
    }
    /// <summary>
    /// Loads the tank's saved slots of this type, restores the auto-buy flag, then highlights the
    /// first empty slot, or slot 0 when all are filled. RefreshItems must run first, because the
    /// selection looks up entries in rightItems. Every icon is hidden first, so slots past the
    /// saved count show empty.
    /// </summary>
    public void RefreshBattleItems(int type)
    {
        this.type = type;

        if (type == 0)
        {
            //  刷新左上自动补充物品列表 更新界面显示
            foreach (var leftItem in leftItemGos)
            {
                ((UIMainBattleItemView)leftItem.GetComponent<UIMainBattleItemView>()).icon.gameObject.SetActive(false);
            }

            TankItemInfo info = Player.instance.battleItems.FindTankBattleItems(tank.id);
            leftItems.Clear();
            if (info != null)
            {
                // An ID of 0 or below marks an empty slot; leftItems receives exactly as many
                // slots as nums has.
                for (int i = 0; i < info.nums.Count; i++)
                {
                    int itemId = info.nums[i];
                    UIMainBattleItemView item = leftItemGos[i].GetComponent<UIMainBattleItemView>();
                    if (itemId > 0)
                    {
                        item.item = Table.BattleItem.Get((uint)itemId);
                        item.icon.spriteName = Table.BattleItem.Get((uint)itemId).Icon;
                        item.icon.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.item = null;
                    }
                    leftItems.Add(item);
                }
                // When there is no saved info, auto keeps its earlier value.
                auto = info.autoBuy;
            }

        }
        else
        {
            leftItems.Clear();
            //  刷新左上自动补充物品列表 更新界面显示
            foreach (var leftItem in leftItemGos)
            {
                ((UIMainBattleItemView)leftItem.GetComponent<UIMainBattleItemView>()).icon.gameObject.SetActive(false);
            }

            TankItemInfo info = Player.instance.battleItems.FindTankCostItems(tank.id);
            if (info != null)
            {
                for (int i = 0; i < info.nums.Count; i++)
                {
                    int itemId = info.nums[i];
                    UIMainBattleItemView item = leftItemGos[i].GetComponent<UIMainBattleItemView>();
                    if (itemId > 0)
                    {
                        item.item = Table.BattleItem.Get((uint)itemId);
                        item.icon.spriteName = Table.BattleItem.Get((uint)itemId).Icon;
                        item.icon.gameObject.SetActive(true);
                    }
                    else
                    {
                        item.item = null;
                    }
                    leftItems.Add(item);
                }

                auto = info.autoBuy;
            }
        }

        UIMainBattleItemView view = null;
        foreach (var v in leftItems)
        {
            if (v.item == null)
            {
                view = v;
                break;
            }
        }
        if (view != null)
        {
            OnSelectLeftItem(view.gameObject);
        }
        else
        {
            // Reached also when nothing is saved, since leftItems is then empty.
            OnSelectLeftItem(leftItemGos[0].gameObject);
        }

        right.SetActive(auto);
        wrong.SetActive(!auto);
    }

    /// <summary>
    /// Wires each slot's click to OnSelectLeftItem, the auto toggle to OnSend and the action button
    /// to OnCheckSend.
    /// </summary>
    void Awake()
    {
        foreach (var go in leftItemGos)
        {
            UIEventListener.Get(go.gameObject).onClick = OnSelectLeftItem;
            UIMainBattleItemView us = go.gameObject.GetComponent<UIMainBattleItemView>();
            if (us.select)
            {
                us.select.gameObject.SetActive(false);
            }
        }
        UIEventListener.Get(battleItemAuto.gameObject).onClick = OnSend;
        UIEventListener.Get(battleItemBuy.gameObject).onClick = OnCheckSend;
        wrong.SetActive(false);
    }
    /// <summary>
    /// Parses the signed amount SetDetail wrote and asks to spend its absolute value, so -20 asks
    /// about 20. After confirmation, an entry in no slot (pos -1) is placed into the selected slot,
    /// and an entry already in a slot clears that slot.
    /// </summary>
    void OnCheckSend(GameObject go)
    {
        int m = int.Parse(battleItemMoney.text);
        uint val = (uint)Mathf.Abs(m);
        UIAlert.UseCoin(val, () =>
        {
            SendMsg(auto, currentRightView.pos == -1);
        });

    }
    /// <summary>
    /// Flips auto-buy and sends at once, leaving every slot as it is saved.
    /// </summary>
    void OnSend(GameObject go)
    {
        auto = !auto;
        right.SetActive(auto);
        wrong.SetActive(!auto);

        autoOnly = true;
        SendMsg(auto);
        autoOnly = false;
    }

    /// <summary>
    /// Sends the tank's full slot list: the saved nums padded with 0 up to three entries. The slot
    /// at battleItemIndex becomes the chosen item ID when buy is true and 0 when it is not. With
    /// autoOnly set, no slot changes and only autoBuy can differ. Nothing is sent when the tank has
    /// no saved info.
    /// </summary>
    void SendMsg(bool auto, bool buy = true)
    {
        Common.ShowLoading(10);
        if (type == 0)
        {
            TankItemSetReqRsp req = new TankItemSetReqRsp();
            List<int> leftItems = new List<int>();
            TankItemInfo info = Player.instance.battleItems.FindTankBattleItems(tank.id);
            if (info != null)
            {
                for (int i = 0; i < info.nums.Count; i++)
                {
                    leftItems.Add(info.nums[i]);
                }


                // Padding lets battleItemIndex reach any of three slots: a saved [7] becomes [7,
                // 0, 0].
                for (int i = info.nums.Count; i < 3; i++)
                {
                    leftItems.Add(0);
                }

                // Example: saved [7, 0, 0] with slot 1 selected and item 9 bought gives [7, 9, 0].
                if (buy && !autoOnly)
                {
                    leftItems[battleItemIndex] = (int)currentRightView.item.ID;
                }
                else if (!autoOnly)
                {
                    leftItems[battleItemIndex] = 0;
                }

                req.tankid = tank.id;
                // The type byte keeps the battle list (0) and the cost list (1) apart.
                req.type = (byte)type;
                req.autoBuy = auto;
                req.value.AddRange(leftItems);

                Common.SendNewProto(req);
            }
        }
        else if (type == 1)
        {
            TankItemSetReqRsp req = new TankItemSetReqRsp();
            List<int> leftItems = new List<int>();

            TankItemInfo info = Player.instance.battleItems.FindTankCostItems(tank.id);
            if (info != null)
            {
                for (int i = 0; i < info.nums.Count; i++)
                {
                    leftItems.Add(info.nums[i]);
                }

                for (int i = info.nums.Count; i < 3; i++)
                {
                    leftItems.Add(0);
                }

                if (buy && !autoOnly)
                {
                    leftItems[battleItemIndex] = (int)currentRightView.item.ID;
                }
                else if (!autoOnly)
                {
                    leftItems[battleItemIndex] = 0;
                }

                req.tankid = tank.id;
                req.type = (byte)type;
                req.autoBuy = auto;
                req.value.AddRange(leftItems);

                Common.SendNewProto(req);
            }
        }
    }

    /// <summary>
    /// Highlights the clicked slot and picks a matching grid entry. For a filled slot it selects
    /// the entry with the same ID; if none matches, the previous entry and panel stay. For an empty
    /// slot it selects the first entry in no slot, or entry 0 when all are in use, so rightItems
    /// must not be empty.
    /// </summary>
    void OnSelectLeftItem(GameObject go)
    {
        if (currentLeftView != null)
        {
            currentLeftView.select.gameObject.SetActive(false);
        }

        battleItemIndex = leftItemGos.IndexOf(go);
        UIMainBattleItemView itemView = leftItemGos[battleItemIndex].GetComponent<UIMainBattleItemView>();
        currentLeftView = itemView;
        currentLeftView.select.gameObject.SetActive(true);
        if (currentLeftView.item != null)
        {
            foreach (var item in rightItems)
            {
                if (item.item.ID == currentLeftView.item.ID)
                {
                    if (currentRightView != null && currentRightView != item)
                    {
                        currentRightView.select.gameObject.SetActive(false);
                    }
                    currentRightView = item.gameObject.GetComponent<BattleItemSelectViewItem>();
                    currentRightView.select.gameObject.SetActive(true);
                    // have is true when the entry already sits in some slot, which turns the
                    // action into a refund.
                    bool have = currentRightView.pos == -1 ? false : true;
                    SetDetail(currentLeftView.item, currentRightView.item, have);
                    break;
                }
            }
        }
        else
        {
            BattleItemSelectViewItem find = null;
            foreach (var item in rightItems)
            {
                if (item.pos == -1)
                {
                    find = item;
                    break;
                }
            }
            if (find == null)
            {
                find = rightItems[0];
            }

            if (currentRightView != null && currentRightView != find)
            {
                currentRightView.select.gameObject.SetActive(false);
            }
            currentRightView = find.GetComponent<BattleItemSelectViewItem>();
            currentRightView.select.gameObject.SetActive(true);
            bool have = currentRightView.pos == -1 ? false : true;
            SetDetail(currentLeftView.item, currentRightView.item, have);
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Shows one grid entry per table item, reusing grid children by position and cloning the
    /// template for any extra. Children past the item count are hidden. Assigning onClick replaces
    /// the earlier handler, so reused entries do not collect extra clicks.
    /// </summary>
    public void RefreshItems(List<Table.BattleItem> items, int type)
    {
        var childs = grid.GetChildList();
        rightItems.Clear();
        for (int i = 0; i < items.Count; i++)
        {
            BattleItemSelectViewItem cs = null;
            if (i >= childs.Count)
            {
                GameObject go = GameObject.Instantiate(item);
                cs = go.AddComponent<BattleItemSelectViewItem>();
                Common.AddToParent(cs.transform, grid.transform);
                cs.Set(cs.GetComponent<UIObjectMap>());
            }
            else
            {
                cs = childs[i].gameObject.GetComponent<BattleItemSelectViewItem>();
            }

            rightItems.Add(cs);
            UIEventListener.Get(cs.gameObject).onClick = OnSelectRightItem;
            cs.Refresh(items[i], tank, type);
            cs.gameObject.SetActive(true);
        }

        for (int i = items.Count; i < childs.Count; i++)
        {
            childs[i].gameObject.SetActive(false);
        }

        grid.Reposition();
    }

    /// <summary>
    /// Selecting a grid item updates the detail panel against the selected slot. When that item is
    /// already in some slot, the slot highlight jumps there so a later send replaces that same
    /// slot. currentLeftView must already be set.
    /// </summary>
    void OnSelectRightItem(GameObject go)
    {
        if (currentRightView != null && currentRightView != go.GetComponent<BattleItemSelectViewItem>())
        {
            currentRightView.select.gameObject.SetActive(false);
        }
        currentRightView = go.GetComponent<BattleItemSelectViewItem>();
        currentRightView.select.gameObject.SetActive(true);
        bool have = currentRightView.pos == -1 ? false : true;

        // Every slot holding the same ID is visited, so the last such slot ends up selected.
        foreach (var item in leftItems)
        {
            if (item.item != null && item.item.ID == currentRightView.item.ID)
            {
                if (currentLeftView != null)
                {
                    currentLeftView.select.gameObject.SetActive(false);
                }
                battleItemIndex = leftItemGos.IndexOf(item.gameObject);
                UIMainBattleItemView itemView = leftItemGos[battleItemIndex].GetComponent<UIMainBattleItemView>();
                currentLeftView = itemView;
                currentLeftView.select.gameObject.SetActive(true);
            }
        }
        // When no slot holds the item, the earlier slot stays selected and SetDetail prices
        // replacing whatever it holds.
        SetDetail(currentLeftView.item, currentRightView.item, have);

    }

    public void Set(UIObjectMap map)
    {
        item.gameObject.SetActive(false);
    }

    /// <summary>
    /// Looks up the player's tank by ID; the grid prices and saved-slot lookups use this tank.
    /// </summary>
    internal void SetTank(int tankId)
    {
        tank = Player.instance.FindTank(tankId);
    }
}




public class BattleItemSelectView : UIController
{
    public BattleItemDetailView tag1;
    public BattleItemDetailView tag2;

    [Header("子弹界面设置")]
    public UIScrollView bulletScrollView;
    public UIGrid bulletGrid;
    public GameObject bulletItem;
    public GameObject zidongbuji;
    public GameObject zidongbuji_icon;
    public UILabel danyao;
    public UIProgressBar bar;
    public UILabel money;
    public UILabel moneyHint;
    public UILabel dims;
    public UIGrid fukuan;
    public GameObject apply;


    public List<BulletSettingItem> items = new List<BulletSettingItem>();

    public DataWrapper.PlayerTank tank;
    public bool isAuto = true;


    /// <summary>
    /// One bullet type of the gun; index is its position in the gun's '|'-separated strings and is
    /// kept after sorting, so saved counts and the sent list use the original order.
    /// </summary>
    public class BattleBullet
    {
        public string type;
        public string attr;
        public int price;
        public string chuantou;
        public int index;
    }
    public List<BattleBullet> bullets = new List<BattleBullet>();

    /// <summary>
    /// The page parameter picks a page through Show; with no parameters, only the first page is
    /// selected, without Show's setup.
    /// </summary>
    public override void OnInit(Parameters param)
    {
        if(param!=null&&!param.isEmpty())
        {
            Show(int.Parse(param.GetValue("page")));
        }
        else
        {
            OnSelectPage(buttons[0]);
        }
    }

    public override void OnExit()
    {
    }

    internal void Show(int v)
    {
        Set(base.GetComponent<UIObjectMap>());

        SetTank(Player.instance.currentSelectedTank);

        OnSelectPage(buttons[v]);

        HideUIMain();
    }

    /// <summary>
    /// Enables a blur on the main camera, adding the component if it is missing; OnDestroy disables
    /// it.
    /// </summary>
    void HideUIMain()
    {
        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
    }

    /// <summary>
    /// Button 0 opens battle items, button 1 cost items, and any other button the bullet page.
    /// </summary>
    public override void OnSelectPage(GameObject go)
    {
        base.OnSelectPage(go);
        if (go == buttons[0])
        {
            RefreshBattleItem();
        }
        else if (go == buttons[1])
        {
            RefreshCostItem();
        }
        else
        {
            RefreshBulletSetting();
        }
    }

    public override void Awake()
    {
        base.Awake();
        bulletItem.gameObject.SetActive(false);
        UIEventListener.Get(zidongbuji.gameObject).onClick = OnAuto;
        UIEventListener.Get(apply.gameObject).onClick = OnApply;
    }
    void OnDestroy()
    {
        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
    }
    /// <summary>
    /// Totals every bullet row. A positive gold total asks for gold first; otherwise a positive
    /// coin total asks for coins, and a zero or negative coin total (a refund) sends at once.
    /// Example: rows costing 30 and -10 coins with no gold ask for 20 coins.
    /// </summary>
    void OnApply(GameObject go)
    {
         int m = 0;
         int d = 0;
         foreach(var item in items)
         {
             m += item.money;
             d += item.dims;
         }

        if(d>0)
        {
            UIAlert.UseGold((uint)d,()=>
                {
                    SendBulletSettingReq();
                });
        }
        else if(m>0)
        {
            UIAlert.UseCoin((uint)m, () =>
            {
                SendBulletSettingReq();
            });
        }
        else
        {
            SendBulletSettingReq();
        }
    }
    /// <summary>
    /// Builds one count per bullet type in the gun's original order. The first loop only sizes the
    /// list, and the second writes each row's count at its pos, so the pos values must cover 0 to
    /// Count-1. Example: rows at pos 2, 0, 1 with counts 5, 8, 3 give [8, 3, 5].
    /// </summary>
    public void SendBulletSettingReq()
    {
        TankItemSetReqRsp req = new TankItemSetReqRsp();
        foreach (var item in items)
        {
            req.value.Add(item.currentNum);
        }

        for (int i = 0; i < items.Count; i++)
        {
            req.value[items[i].pos] = items[i].currentNum;
        }

        req.tankid = tank.id;
        req.type = 2;
        req.autoBuy = isAuto;


        Common.SendNewProto(req);
    }
    /// <summary>
    /// Shows loaded bullets against MaxBomb, the absolute coin total with a refund or payment hint,
    /// and the gold total, which is hidden when zero. Example: counts 10 and 20 with MaxBomb 40
    /// show 30/40 and a bar of 0.75.
    /// </summary>
    public void SetDanYao()
    {
        int dnum = 0;
        int banqian = 0;
        int dims = 0;
        foreach (var item in items)
        {
            dnum += item.currentNum;
            banqian += item.money;
            dims += item.dims;
        }
        danyao.text = string.Format("{0}/{1}", dnum , tank.gun.data.MaxBomb);
        money.text = Mathf.Abs(banqian).ToString();
        this.dims.text = dims.ToString();
        if (dims == 0)
        {
            this.dims.gameObject.SetActive(false);
            fukuan.Reposition();
        }
        else
        {
            this.dims.gameObject.SetActive(true);
            fukuan.Reposition();
        }

        bar.value = dnum / (float)tank.gun.data.MaxBomb;

        if (banqian < 0)
        {
            moneyHint.text = Common.Localized("退款");
            apply.GetComponent<UISprite>().color = Color.red;
        }
        else
        {
            moneyHint.text = Common.Localized("付款");
            apply.GetComponent<UISprite>().color = Color.green;
        }
    }
    void OnAuto(GameObject go)
    {
        isAuto = !isAuto;
        zidongbuji_icon.gameObject.SetActive(isAuto);
    }

    /// <summary>
    /// Free capacity is MaxBomb minus all loaded counts, never below zero: MaxBomb 40 with 35
    /// loaded gives 5, and with 45 loaded gives 0.
    /// </summary>
    public int CaculateLeftSize()
    {
        int total = 0;

        int total1 = 0;
        foreach (var item in items)
        {
            total1 += item.currentNum;
        }

        total = (int)tank.gun.data.MaxBomb - total1;

        if (total > 0)
            return total;
        return 0;
    }
    /// <summary>
    /// Rebuilds the bullet rows from the gun's four parallel '|'-separated strings, with the number
    /// of ApplyBulletType parts setting the row count. Each row's count comes from the saved
    /// setting by original index. Rows reuse grid children by position, with clones for any extra.
    /// </summary>
    public void RefreshBulletSetting()
    {
        if (tank != null)
        {
            items.Clear();
            string[] types = tank.gun.data.ApplyBulletType.Split('|');
            string[] attributes = tank.gun.data.Attack.Split('|');
            string[] chuantou = tank.gun.data.Penetrate.Split('|');
            string[] prices = tank.gun.data.BulletPrice.Split('|');

            bullets.Clear();
            for (int i = 0; i < types.Length; i++)
            {
                BattleBullet bb = new BattleBullet();
                bb.type = types[i];
                bb.attr = attributes[i];
                bb.chuantou = chuantou[i];
                bb.price = int.Parse(prices[i]);
                bb.index = i;
                bullets.Add(bb);
            }

            // Negating CompareTo sorts descending: prices 5, 20, 10 become 20, 10, 5.
            bullets.Sort((x, y) => { return -x.price.CompareTo(y.price); });


            if (Player.instance.bulletSetting.infos.ContainsKey(tank.id))
            {
                isAuto = Player.instance.bulletSetting.infos[tank.id].autoBuy;
            }
            else
            {
                isAuto = true;
            }
            
            zidongbuji_icon.gameObject.SetActive(isAuto);

            var childs = bulletGrid.GetChildList();

            for (int i = 0; i < bullets.Count; i++)
            {
                BulletSettingItem cs = null;
                int currentNum = Player.instance.bulletSetting.FindConfig(tank.id, bullets[i].index);
                if (i >= childs.Count)
                {
                    GameObject go = GameObject.Instantiate(bulletItem);
                    cs = go.GetComponent<BulletSettingItem>();
                    Common.AddToParent(cs.transform, bulletGrid.transform);
                }
                else
                {
                    cs = childs[i].GetComponent<BulletSettingItem>();
                }
                cs.view = this;
                cs.Refresh(bullets[i].type,
                           bullets[i].chuantou,
                              bullets[i].attr,
                              currentNum,
                              (int)tank.gun.data.MaxBomb,
                              bullets[i].index,
                              bullets[i].price
                           );
                cs.gameObject.SetActive(true);
                items.Add(cs);
            }
            // Runs after every row is in items, because free capacity sums all rows.
            RefreshLimit();
            for (int i = bullets.Count; i < childs.Count; i++)
            {
                childs[i].gameObject.SetActive(false);
            }
            SetDanYao();
            bulletGrid.Reposition();
            bulletScrollView.ResetPosition();
        }
    }
    /// <summary>
    /// Sets each row's bar to the most that row could hold: its count plus free capacity, over its
    /// total. Example: 10 loaded and 5 free out of 40 gives 0.375.
    /// </summary>
    public void RefreshLimit()
    {
        int localLeft = CaculateLeftSize();

        foreach (var item in items)
        {
            item.bar.value = (localLeft + item.currentNum) / (float)item.total;
        }
    }
    /// <summary>
    /// Lists Type 2 table items for any country (ApplyCountry 0) or for the tank's country,
    /// compared as strings, and shows them on the cost tab as type 1.
    /// </summary>
    public void RefreshCostItem()
    {
        if (tank != null)
        {
            List<Table.BattleItem> items = new List<Table.BattleItem>();
            foreach (var item in Table.BattleItem.datas)
            {
                if (item.Value.Type == 2)
                {
                    if (item.Value.ApplyCountry == 0 || tank.getCountryStr() == item.Value.ApplyCountry.ToString())
                    {
                        items.Add(item.Value);
                    }
                }
            }

            tag2.SetTank(tank.id);
            tag2.RefreshItems(items, 1);
            tag2.RefreshBattleItems(1);
        }
    }
    /// <summary>
    /// Lists all Type 1 table items with no country filter and shows them on the battle tab as type
    /// 0.
    /// </summary>
    public void RefreshBattleItem()
    {
        if (tank != null)
        {
            List<Table.BattleItem> items = new List<Table.BattleItem>();
            foreach (var item in Table.BattleItem.datas)
            {
                if (item.Value.Type == 1)
                {
                    items.Add(item.Value);
                }
            }

            tag1.SetTank(tank.id);
            tag1.RefreshItems(items, 0);
            tag1.RefreshBattleItems(0);
        }
    }
    /// <summary>
    /// Handles the three server replies only while enabled; OnDisable removes the same handlers.
    /// </summary>
    private void OnEnable()
    {

        EventManager.Instance.Reg(GameEventType.BulletSetting, OnBulletSeting);

        EventManager.Instance.Reg(GameEventType.CostItemSetRsp, OnCostItemSet);

        EventManager.Instance.Reg(GameEventType.BattleItemSetRsp, OnBattleItemSet);
    }

    /// <summary>
    /// Reloads the tab from the player's stored data and clears the loading overlay that SendMsg
    /// showed.
    /// </summary>
    void OnBattleItemSet(GameEventType e,System.Object[] args)
    {
        UIMessageBox.ShowTip(Common.Localized("补给道具成功！"));

        RefreshBattleItem();
        Common.HideLoading();
    }
    void OnCostItemSet(GameEventType e,System.Object[] args)
    {
        UIMessageBox.ShowTip(Common.Localized("补给物资成功！"));

        RefreshCostItem();
        Common.HideLoading();
    }

    void OnBulletSeting(GameEventType e,System.Object[] args)
    {
        UIMessageBox.ShowTip(Common.Localized("补给弹药成功！"));
        RefreshBulletSetting();
        SetDanYao();
    }

    private void OnDisable()
    {
        EventManager.Instance.UnReg(GameEventType.BulletSetting, OnBulletSeting);
        EventManager.Instance.UnReg(GameEventType.CostItemSetRsp, OnCostItemSet);
        EventManager.Instance.UnReg(GameEventType.BattleItemSetRsp, OnBattleItemSet);
    }

    public void SetTank(PlayerTank tank)
    {
        this.tank = tank;
    }

    internal void Set(UIObjectMap uIObjectMap)
    {
        tag1.Set(uIObjectMap);
        tag2.Set(uIObjectMap);
    }
}

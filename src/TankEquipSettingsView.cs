/*
 * Drives a tank equipment-settings screen with two sides: a left column of three slots showing
 * what the selected tank has equipped, and a right grid listing every row of the TankEquip table.
 * Selecting an entry on one side highlights its counterpart on the other side. RefreshDetail then
 * fills in the name, the description and the buy button's label and cost from the right-hand
 * selection. The buy button sends either a set request or a buy request, each only after
 * UIAlert.UseCoin confirms. OnInit does the first Refresh and registers for the buy and set
 * responses, and every response rebuilds the whole view through OnEvent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class TankEquipSettingsView : UIController
{
    /// <summary>
    /// Left-hand slot views. OnClickBuy builds the equip list from them in array order, so a slot's
    /// position becomes its index in the request.
    /// </summary>
    public TankEquipSettingsItemView[] itemList;

    /// <summary>
    /// Each selection handler hides the old view's select marker before storing and showing the new
    /// one.
    /// </summary>
    private TankEquipSettingsItemView currentRightSelect;
    private TankEquipSettingsItemView currentLeftSelect;
    public UIScrollView scrollView;
    public UIGrid normalCoatingGrid;
    public UIGrid leftGoatingGrid;
    public UISprite buy;

    public UILabel moneyType;
    public UILabel moneyCost;
    public UISprite moneyIcon;
    public UILabel moneyIconText;
    public UILabel detail;
    public UILabel equipname;
    public TankEquipSettingsItemView item;
    /// <summary>
    /// Filled from TankEquip.datas on the first RefreshRight only, and reused on later refreshes.
    /// </summary>
    List<Table.TankEquip> tableData = new List<Table.TankEquip>();
    /// <summary>
    /// The buy sprite's original colour, captured on the first RefreshDetail so it can be restored
    /// after being greyed.
    /// </summary>
    private Color? buyColor;
    /// <summary>
    /// For slots 0 to 2, reads the tank's equip list, where a missing or zero entry means an empty
    /// slot. For example, equip [5, 0] gives ids 5, 0, 0.
    /// </summary>
    public void RefreshLeft()
    {

        var datas = DataWrapper.Player.instance.currentSelectedTank.detail.equip;
        for (int i= 0;i< 3;i++)
        {
            UIEventListener.Get(itemList[i].gameObject).onClick = OnSelectLeftCoating;
            uint id = 0;
            if (i < datas.Count && datas[i] != 0)
            {
                id = (uint)datas[i];
            }

            itemList[i].RefreshLeft(id, i);
        }
    }

    void RefreshDetail()
    {
        moneyCost.gameObject.SetActive(true);
        if (buyColor == null)
        {
            buyColor = buy.color;
        }
        // Restores the colour first so a grey set for a previously selected equipped item does not
        // carry over.
        buy.color = buyColor.Value;
        if (currentRightSelect && currentRightSelect.data != null)
        {
            // If the item is equipped, the cost is hidden and the button greyed. If it is owned
            // but not equipped, the cost is hidden and the label says equip. Otherwise the cost is
            // shown for buying.
            uint cost = TankEquipSettingsItemView.CaculateMoney(currentRightSelect.data);
            if (DataWrapper.Player.instance.currentSelectedTank.isHaveEquipSettings((int)currentRightSelect.data.ID))
            {
                if (DataWrapper.Player.instance.currentSelectedTank.isEquipedSettings((int)currentRightSelect.data.ID))
                {
                    moneyIconText.text = Common.Localized("已装备");

                    moneyCost.gameObject.SetActive(false);
                    buy.color = Color.grey;

                }
                else
                {
                    moneyIconText.text = Common.Localized("装备");

                    moneyCost.gameObject.SetActive(false);

                }
            }
            else
            {
                // An item that is equipped but not owned is still shown as equipped.
                if (DataWrapper.Player.instance.currentSelectedTank.isEquipedSettings((int)currentRightSelect.data.ID))
                {
                    moneyIconText.text = Common.Localized("已装备");

                    moneyCost.gameObject.SetActive(false);
                    buy.color = Color.grey;

                }
                else
                {
                    moneyIconText.text = Common.Localized("购买");
                    moneyCost.text = string.Format("{0}", cost);
                }

            }
           
            detail.text = currentRightSelect.data.DESC;
            equipname.text = currentRightSelect.data.Name;
        }
        else
        {
            // With no right-hand selection, the detail and name labels keep their previous text.
            moneyIconText.text = Common.Localized("未选中");
            moneyCost.gameObject.SetActive(false);
        }


    }

    /// <summary>
    /// Picking a left slot also picks a right-hand item. It uses the slot's own item if it has one,
    /// otherwise the first owned but unequipped setting, otherwise the first child of the right
    /// grid. Clicking the slot that is already selected does nothing.
    /// </summary>
    void OnSelectLeftCoating(GameObject go)
    {
        TankEquipSettingsItemView HT = go.GetComponent<TankEquipSettingsItemView>();
        if (currentLeftSelect != HT)
        {

            TankEquipSettingsItemView tHT = null;
            uint id = 0;
            if (HT != null && HT.data != null)
            {
                id = HT.data.ID;
            }
            else
            {

                int index = DataWrapper.Player.instance.currentSelectedTank.FindEquipSettingHaveAndNotEquiped();
                if (index != -1)
                {
                    // The index refers to detail.equips, not the detail.equip list read by
                    // RefreshLeft.
                    id = (uint)DataWrapper.Player.instance.currentSelectedTank.detail.equips[index];
                }
                else
                {
                    id = normalCoatingGrid.GetChild(0).GetComponent<TankEquipSettingsItemView>().data.ID;
                }
            }
            // If no right-hand view has this id, the right selection stays as it was.
            tHT = FindItem(normalCoatingGrid, id);
            if (tHT != null)
            {
                if (currentRightSelect != null)
                {
                    currentRightSelect.select.gameObject.SetActive(false);
                }

                currentRightSelect = tHT;
                currentRightSelect.select.gameObject.SetActive(true);

            }

            if (currentLeftSelect)
            {
                currentLeftSelect.select.gameObject.SetActive(false);

            }

            currentLeftSelect = HT;
            currentLeftSelect.select.gameObject.SetActive(true);
            RefreshDetail();
        }
    }

    /// <summary>
    /// Returns the first child view of the grid whose data ID matches, or null if there is no match
    /// or the grid is empty.
    /// </summary>
    TankEquipSettingsItemView FindItem(UIGrid grid, uint id)
    {
        TankEquipSettingsItemView rl = null;
        foreach (Transform go in grid.GetChildList())
        {
            TankEquipSettingsItemView lil = go.gameObject.GetComponent<TankEquipSettingsItemView>();
            if (lil != null && lil.data != null && lil.data.ID == id)
            {
                rl = lil;
                break;
            }
        }
        return rl;
    }
    /// <summary>
    /// Rebuilds the left slots, then the right grid, then the detail, and shows the stored
    /// selection markers again. Finally it selects the slot given by FindEmptyEquipSlot, which
    /// reruns RefreshDetail only when that slot is not already the left selection.
    /// </summary>
    public void Refresh()
    {
        RefreshLeft();
        RefreshRight();
        RefreshDetail();

        if (currentLeftSelect)
        {
            currentLeftSelect.select.gameObject.SetActive(true);

        }
        if (currentRightSelect)
        {
            currentRightSelect.select.gameObject.SetActive(true);
        }

        int index = DataWrapper.Player.instance.currentSelectedTank.FindEmptyEquipSlot();
        OnSelectLeftCoating(itemList[index].gameObject);
        
    }
    void RefreshRight()
    {
        if (tableData.Count == 0)
        {
            foreach (var item in Table.TankEquip.datas)
            {
                tableData.Add(item.Value);
            }

        }

        List<Transform> child = normalCoatingGrid.GetChildList();
        // Sizes the grid to one child per table row, using item as the template. Child i is then
        // bound to tableData[i].
        Common.SmartGrid(normalCoatingGrid, tableData.Count, item.gameObject);
        for (int i = 0; i < tableData.Count; i++)
        {
            var g = normalCoatingGrid.transform.GetChild(i).gameObject;
            // For an equipped setting, this holds the index of the left slot holding it; otherwise
            // it stays -1.
            int leftIndex = -1;
            if (DataWrapper.Player.instance.currentSelectedTank.isEquipedSettings((int)tableData[i].ID))
            {
                foreach (var q in itemList)
                {
                    if (q.data != null && q.data.ID == tableData[i].ID)
                    {
                        leftIndex = q.leftIndex;
                        break;
                    }
                }
            }
            g.GetComponent<TankEquipSettingsItemView>().RefreshRight(tableData[i], leftIndex);
            UIEventListener.Get(g).onClick = OnSelectRightCoating;
        }
    }

    /// <summary>
    /// Mirrors OnSelectLeftCoating. When leftGoatingGrid has no view with the same ID, the left
    /// selection stays unchanged.
    /// </summary>
    void OnSelectRightCoating(GameObject go)
    {
        TankEquipSettingsItemView HT = go.GetComponent<TankEquipSettingsItemView>();
        if (currentRightSelect != HT)
        {
            TankEquipSettingsItemView tHT = FindItem(leftGoatingGrid, HT.data.ID);
            if (tHT != null)
            {
                if (currentLeftSelect != null)
                {
                    currentLeftSelect.select.gameObject.SetActive(false);
                }

                currentLeftSelect = tHT;
                currentLeftSelect.select.gameObject.SetActive(true);
            }


            if (currentRightSelect)
            {
                currentRightSelect.select.gameObject.SetActive(false);
            }

            currentRightSelect = HT;
            currentRightSelect.select.gameObject.SetActive(true);

           RefreshDetail();
        }
    }

    // Use this for initialization
    void Start()
    {
       }

    void OnDestroy()
    {
       }

    /// <summary>
    /// An equipped item does nothing. An owned item sends a set request at zero cost with the full
    /// slot list. Any other item sends a buy request priced by CaculateMoney. The request is sent
    /// only from the UseCoin callback.
    /// </summary>
    void OnClickBuy(GameObject go)
    {

        uint cost = 0;

        if (DataWrapper.Player.instance.currentSelectedTank.isEquipedSettings((int)currentRightSelect.data.ID))
        {
            return;
        }
        if (DataWrapper.Player.instance.currentSelectedTank.isHaveEquipSettings((int)currentRightSelect.data.ID))
        {
            cost = 0;
            var q = new Message.TankEquipSetReqRsp();
            q.info = new List<int>();
            // Empty slots are sent as 0. For example, slots [7, empty, empty] with left slot 1
            // selected and right item 9 give info [7, 9, 0].
            foreach (var item in itemList)
            {
                if (item.data != null)
                {
                    q.info.Add((int)item.data.ID);
                }
                else
                {
                    q.info.Add(0);
                }
            }

            if (currentRightSelect && currentRightSelect.data != null)
            {
                if (currentLeftSelect)
                {
                    q.info[currentLeftSelect.leftIndex] = (int)currentRightSelect.data.ID;
                }
                else
                {
                    // With no left selection, the item goes into slot 0.
                    q.info[0] = (int)currentRightSelect.data.ID;
                }
            }

            q.tankid = DataWrapper.Player.instance.currentSelectedTankID;
            UIAlert.UseCoin(cost, () =>
            {
                Common.SendNewProto(q, true, false, 254);

            }, null);
        }
        else
        {
            cost = TankEquipSettingsItemView.CaculateMoney(currentRightSelect.data);
            var q = new Message.TankEquipBuyReqRsp();
            if (currentRightSelect && currentRightSelect.data != null)
            {
                q.id = (int)currentRightSelect.data.ID;
                q.tankid = DataWrapper.Player.instance.currentSelectedTank.id;
            }

            UIAlert.UseCoin(cost, () =>
            {
                Common.SendNewProto(q, true, false, 254);

            }, null);


        }


    }
    /// <summary>
    /// Undoes the registrations made in OnInit and turns off the blur that OnInit turned on.
    /// AddMissingComponent attaches BlurOptimized if the camera lacks it.
    /// </summary>
    public override void OnExit()
    {
        DortaLix.EventManager.Instance.UnReg(GameEventType.TankEquipBuyRsp, this);
        DortaLix.EventManager.Instance.UnReg(GameEventType.TankEquipSetRsp, this);

        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = false;
        }
    }
    public override void OnInit(Parameters param)
    {

        // Refresh runs before the buy handler and the event registrations are set up.
        Refresh();
        UIEventListener.Get(buy.gameObject).onClick = OnClickBuy;
        DortaLix.EventManager.Instance.Reg(GameEventType.TankEquipBuyRsp, this);
        DortaLix.EventManager.Instance.Reg(GameEventType.TankEquipSetRsp, this);
        if (Camera.main)
        {
            NGUITools.AddMissingComponent<BlurOptimized>(Camera.main.gameObject).enabled = true;
        }
    }
    /// <summary>
    /// Neither the event type nor its content is read; any registered response triggers a full
    /// rebuild.
    /// </summary>
    public override void OnEvent(DortaLix.Event e)
    {
        Refresh();
    }

}

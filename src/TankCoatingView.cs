/*
 * Drives a tank coating screen with two sides: three slots holding the coatings on the currently
 * selected tank, and two catalog grids built from the coating table, split into entries with
 * Condition 1 and the rest. Clicking a slot or a catalog entry moves the matching highlight on
 * both sides and previews that coating on the warehouse camera's tank. RefreshDetail then shows
 * the price difference between the slot's coating and the catalog choice. OnInit must run first:
 * it builds everything through Refresh, selects slot 0, wires the buttons and registers for the
 * coating-set response. Buying or toggling auto-buy sends the three slot IDs to the server, and
 * the response event runs Refresh again.
 */
using UnityEngine;
using System;
using Message;
using DataWrapper;
using System.Collections.Generic;
using Table;
public class TankCoatingView : UIController
{

    /// <summary>
    /// The tank's coating slots. RefreshTank fills exactly the first three and stamps each with its
    /// position as index, which OnClickBuy uses to write into the request.
    /// </summary>
    public TankCoatingItemView[] currentCoatingList;
    /// <summary>
    /// Highlighted entry in the catalog grids, or null; its data is the coating the buy button
    /// would put on.
    /// </summary>
    private TankCoatingItemView currentRightSelect;
    /// <summary>
    /// Highlighted tank slot, or null. It keeps pointing at the same slot object across Refresh, so
    /// its data follows the latest slot contents.
    /// </summary>
    private TankCoatingItemView currentLeftSelect;
    public UIScrollView scrollView;

    public UIGrid vipCoatingGrid;
    public UIGrid normalCoatingGrid;
    /// <summary>
    /// Searched by OnSelectRightCoating to find a slot that already holds the chosen coating.
    /// </summary>
    public UIGrid leftGoatingGrid;

    public UIGrid mainGrid;

    public UISprite vipClick;
    public UISprite normalClick;

    public UISprite auto;
    public UISprite autoIcon;
    public UISprite notautoIcon;

    public UISprite buy;
    public UISprite zoom;
    public UISprite share;


    public UILabel moneyType;
    public UILabel moneyCost;
    public UISprite moneyIcon;
    public UILabel moneyIconText;

    /// <summary>
    /// Rebuilt on every Refresh: table rows with Condition 1 go to vip, all others to normal.
    /// </summary>
    List<Table.TankCoating> vip = new List<Table.TankCoating>();
    List<Table.TankCoating> normal = new List<Table.TankCoating>();
    /// <summary>
    /// Overwritten from the tank's stored flag in RefreshTank, so the initial true only matters
    /// before the first refresh.
    /// </summary>
    bool isAuto = true;

    /// <summary>
    /// Template cloned to grow a catalog grid; Refresh keeps it hidden so only its copies show.
    /// </summary>
    public TankCoatingItemView item;
    bool isVipOpen = true;
    bool isNormalOpen = true;

    public TweenPosition leftTweenPosition;
    public TweenPosition rightTweenPosition;
    public TweenPosition zoomTweenPosition;
    /// <summary>
    /// Flipped before use in OnClickZoom, so the first click takes the reverse branch.
    /// </summary>
    private bool playForward = true;

    public override void OnEnable()
    {
       
    }

    public override void OnDisable()
    {
      
    }

    public void RefreshTank()
    {
        // Slot IDs for the selected tank; a missing index or an ID of 0 means the slot is empty.
        List<int> coatings = DataWrapper.Player.instance.currentSelectedTank.detail.coating;
        isAuto = DataWrapper.Player.instance.currentSelectedTank.detail.coatingAutoBuy;
        autoIcon.gameObject.SetActive(isAuto);
        notautoIcon.gameObject.SetActive(!isAuto);
        for (int i = 0; i < 3; i++)
        {
            // Plain assignment replaces any earlier handler, so repeated refreshes do not stack
            // click callbacks.
            UIEventListener.Get(currentCoatingList[i].gameObject).onClick = OnSelectLeftCoating;
            if (i < coatings.Count && coatings[i] != 0)
            {
                TankCoating tc = TankCoating.Get((ushort)coatings[i]);
                // Passing this view as the resource user ties the texture to the RemoveUser call
                // in OnDestroy.
                currentCoatingList[i].coatingTexture.mainTexture = ResManager.Load("Coating/" + tc.CoatingRes, this) as Texture;
                if (!currentCoatingList[i].coatingTexture.gameObject.activeSelf)
                {
                    currentCoatingList[i].coatingTexture.gameObject.SetActive(true);
                }
                currentCoatingList[i].data = tc;
            }
            else
            {
                currentCoatingList[i].data = null;
                currentCoatingList[i].coatingTexture.mainTexture = null;
                if (currentCoatingList[i].coatingTexture.gameObject.activeSelf)
                {
                    currentCoatingList[i].coatingTexture.gameObject.SetActive(false);
                }
            }
            // Every slot highlight is cleared here; Refresh lights the remembered one again
            // afterwards.
            if (currentCoatingList[i].select.gameObject.activeSelf)
            {
                currentCoatingList[i].select.gameObject.SetActive(false);
            }
            currentCoatingList[i].index = i;
        }
    }

    /// <summary>
    /// Fills the cost line from the left slot's coating and the catalog choice, both priced by
    /// CaculateMoney. With no catalog choice it shows the pay label, 0 and green. If both sides
    /// hold the same ID it shows that label in red with +leftCost and stops. Otherwise an empty
    /// slot counts as 0. Equal costs give the replace label, a dearer slot the refund label in red,
    /// and a cheaper slot the pay label.
    /// </summary>
    private void RefreshDetail()
    {
        if (currentRightSelect && currentRightSelect.data != null)
        {
            uint leftCost = 0;
            uint rightCost = TankCoatingItemView.CaculateMoney(currentRightSelect.data);
            if (currentLeftSelect != null && currentLeftSelect.data != null)
            {
                leftCost = TankCoatingItemView.CaculateMoney(currentLeftSelect.data);
                rightCost = TankCoatingItemView.CaculateMoney(currentRightSelect.data);
                if (currentLeftSelect.data.ID == currentRightSelect.data.ID)
                {
                    moneyType.text = Common.Localized("出售");
                    moneyIconText.text = Common.Localized("出售");
                    buy.color = Color.red;
                    moneyCost.text = string.Format("+{0}", leftCost);
                    return;
                }
            }
            if (leftCost == rightCost)
            {
                moneyType.text = Common.Localized("替换");
                moneyIconText.text = Common.Localized("替换");
                buy.color = Color.green;
            }
            else if (leftCost > rightCost)
            {
                moneyType.text = Common.Localized("退款");
                moneyIconText.text = Common.Localized("退款");
                buy.color = Color.red;
            }
            else
            {
                moneyType.text = Common.Localized("付款");
                moneyIconText.text = Common.Localized("付款");
                buy.color = Color.green;
            }
            // Shown as left minus right: slot 500 and choice 300 gives "+200"; slot 300 and choice
            // 500 gives "-200", the minus coming from the number itself; equal costs give "0".
            int temp = (int)leftCost - (int)rightCost;
            if (temp > 0)
            {
                moneyCost.text = string.Format("+{0}", temp);
            }
            else
            {
                moneyCost.text = string.Format("{0}", temp);
            }
        }
        else
        {
            moneyIconText.text = Common.Localized("付款");
            moneyType.text = Common.Localized("付款");
            moneyCost.text = "0";
            buy.color = Color.green;
        }
    }

    /// <summary>
    /// Handles a click on a tank slot. When the slot holds a coating, the matching catalog entry is
    /// looked up in the normal grid first, then in the VIP grid, and the right highlight moves to
    /// it; an empty slot leaves the right selection alone. The left highlight then moves to the
    /// clicked slot, the preview is applied only when the slot has data, and the cost line is
    /// refreshed.
    /// </summary>
    private void OnSelectLeftCoating(GameObject go)
    {
        TankCoatingItemView select = go.GetComponent<TankCoatingItemView>();
        if (select != null && select.data != null)
        {
            ushort id = select.data.ID;
            TankCoatingItemView temp = FindItem(normalCoatingGrid, id);
            if (temp)
            {
                scrollView.ResetPosition();
                // index is the entry's position in its grid, so index / 3 is its row: index 10
                // gives 3 and scrolls by -4, index 5 gives 1 and scrolls by -2.
                if (temp.index / 3 > 2)
                {
                    scrollView.Scroll(-4);
                }
                else
                {
                    scrollView.Scroll(-2);
                }
            }
            else
            {
                // VIP entries only get the reset, with no extra scroll.
                scrollView.ResetPosition();
                temp = FindItem(vipCoatingGrid, id);

            }
            if (temp != null)
            {
                if (currentRightSelect != null)
                {
                    currentRightSelect.select.gameObject.SetActive(false);
                }
                currentRightSelect = temp;
                currentRightSelect.select.gameObject.SetActive(true);
            }

        }
        if (currentLeftSelect)
        {
            currentLeftSelect.select.gameObject.SetActive(false);
        }
        currentLeftSelect = select;
        currentLeftSelect.select.gameObject.SetActive(true);
        if (currentLeftSelect.data != null)
        {
            TankFactory.ApplyCoating(UIWareHouseTankCamera.instance.target, currentLeftSelect.data.ID);
        }
        RefreshDetail();


    }

    /// <summary>
    /// Linear search of the grid's children for the first item view whose data has the given ID.
    /// Children without the component or without data are skipped, and null is returned when
    /// nothing matches.
    /// </summary>
    private TankCoatingItemView FindItem(UIGrid grid, ushort id)
    {
        TankCoatingItemView ret = null;
        List<Transform> coatingList = grid.GetChildList();
        foreach (Transform item in coatingList)
        {
            TankCoatingItemView view = item.gameObject.GetComponent<TankCoatingItemView>();
            if (view != null && view.data != null && view.data.ID == id)
            {
                ret = view;
                break;
            }
        }
        return ret;
    }

    /// <summary>
    /// Rebuilds both catalog grids from the whole coating table and reloads the slots. It then
    /// restores both highlights, since RefreshTank cleared the slot ones, and applies the left
    /// slot's coating to the preview tank again, or 0 when there is none. It also runs on every
    /// registered event, so a server response redraws the screen while keeping the selections.
    /// </summary>
    public void Refresh()
    {
        if (item.gameObject.activeSelf)
        {
            item.gameObject.SetActive(false);
        }
        vip.Clear();
        normal.Clear();

        // Inside this loop item is the table entry, shadowing the template field of the same name.
        foreach (KeyValuePair<ushort, Table.TankCoating> item in Table.TankCoating.datas)
        {
            if (item.Value.Condition == 1)
            {
                vip.Add(item.Value);
            }
            else
            {
                normal.Add(item.Value);
            }
        }
        Refresh(vip, vipCoatingGrid, true);
        Refresh(normal, normalCoatingGrid);
        RefreshTank();
        if (currentLeftSelect)
        {

            currentLeftSelect.select.gameObject.SetActive(true);
            if (currentLeftSelect.data != null)
            {
                TankFactory.ApplyCoating(UIWareHouseTankCamera.instance.target, currentLeftSelect.data.ID);
            }
            else
            {
                TankFactory.ApplyCoating(UIWareHouseTankCamera.instance.target, 0);
            }

        }
        else
        {
            TankFactory.ApplyCoating(UIWareHouseTankCamera.instance.target, 0);
        }
        if (currentRightSelect)
        {
            currentRightSelect.select.gameObject.SetActive(true);
        }
        RefreshDetail();
        UIWareHouseTankCamera.Closer();
    }



    /// <summary>
    /// Reuses the grid's existing children by position, clones the template when there are more
    /// rows than children, and hides the children past the last row. For example, 5 children and 8
    /// rows adds 3 clones, while 5 children and 3 rows hides children 3 and 4. Each shown item gets
    /// its row, its position i in this grid and the VIP flag.
    /// </summary>
    private void Refresh(List<Table.TankCoating> datas, UIGrid grid, bool isVip = false)
    {
        List<Transform> allitems = grid.GetChildList();
        for (int i = 0; i < datas.Count; i++)
        {
            TankCoatingItemView CoatingItem = null;
            if (i >= allitems.Count)
            {
                // The clone starts inactive because the template is hidden, which is why it is
                // activated below.
                CoatingItem = UnityEngine.Object.Instantiate(item) as TankCoatingItemView;
                Common.AddToParent(CoatingItem.transform, grid.transform);
            }
            else
            {
                CoatingItem = allitems[i].gameObject.GetComponent<TankCoatingItemView>();
            }
            if (!CoatingItem.gameObject.activeSelf)
            {
                CoatingItem.gameObject.SetActive(true);
            }
            CoatingItem.Refresh(datas[i], i, isVip);

            UIEventListener.Get(CoatingItem.gameObject).onClick = OnSelectRightCoating;
        }
        for (int i = datas.Count; i < allitems.Count; i++)
        {
            allitems[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Handles a click on a catalog entry. If a tank slot already holds the same coating, the left
    /// highlight jumps to that slot, so RefreshDetail takes its same-ID branch; otherwise the left
    /// selection stays. The right highlight moves to the clicked entry and its coating is
    /// previewed.
    /// </summary>
    private void OnSelectRightCoating(GameObject go)
    {

        TankCoatingItemView select = go.GetComponent<TankCoatingItemView>();
        TankCoatingItemView temp = FindItem(leftGoatingGrid, select.data.ID);
        if (temp != null)
        {
            if (currentLeftSelect != null)
            {
                currentLeftSelect.select.gameObject.SetActive(false);
            }
            currentLeftSelect = temp;
            currentLeftSelect.select.gameObject.SetActive(true);

        }
        if (currentRightSelect)
        {
            currentRightSelect.select.gameObject.SetActive(false);
        }
        currentRightSelect = select;
        currentRightSelect.select.gameObject.SetActive(true);
        if (currentRightSelect.data != null)
        {
            TankFactory.ApplyCoating(UIWareHouseTankCamera.instance.target, currentRightSelect.data.ID);
        }
        RefreshDetail();
    }

    void Start()
    {

    }

    void OnDestroy()
    {
        // Releases the resources loaded with this view as user, such as the slot textures from
        // RefreshTank.
        ResManager.RemoveUser(this);
    }



    public void OnClickShare(GameObject go)
    {
        SDKManager.Share(Common.Localized("来看看我的坦克！"));
    }

    /// <summary>
    /// Switches between two layouts. Forward plays the three tweens forward, calls Move on the
    /// player panel and brings the camera close. Reverse plays them back, calls MoveBack and sends
    /// the camera far.
    /// </summary>
    void OnClickZoom(GameObject go)
    {
        playForward = !playForward;
        if (playForward)
        {
            leftTweenPosition.PlayForward();
            leftTweenPosition.ResetToBeginning();

            rightTweenPosition.PlayForward();
            rightTweenPosition.ResetToBeginning();

            UIPlayerBasicProp.instance.Move();

            zoomTweenPosition.PlayForward();
            zoomTweenPosition.ResetToBeginning();

            UIWareHouseTankCamera.Closer();

        }
        else
        {
            leftTweenPosition.PlayReverse();
            leftTweenPosition.ResetToBeginning();

            rightTweenPosition.PlayReverse();
            rightTweenPosition.ResetToBeginning();


            UIPlayerBasicProp.instance.MoveBack();

            zoomTweenPosition.PlayReverse();
            zoomTweenPosition.ResetToBeginning();
            UIWareHouseTankCamera.Far();
        }
        // The share button is visible only in the reverse layout.
        share.gameObject.SetActive(!playForward);
    }
    /// <summary>
    /// Builds the new slot list from the current slots, with 0 for empty ones, and edits one entry.
    /// If both sides hold the same ID, that slot is set to 0. Otherwise the chosen ID goes into the
    /// selected slot, or into slot 0 when no slot is selected. Example: slots [12, 0, 7], slot 1
    /// selected and choice 15 give [12, 15, 7]. The cost is the catalog choice's price; with no
    /// choice nothing is edited and the cost stays 0.
    /// </summary>
    void OnClickBuy(GameObject go)
    {
        TankItemSetReqRsp req = new TankItemSetReqRsp();
        req.value = new List<int>();
        foreach (TankCoatingItemView item in currentCoatingList)
        {
            if (item.data != null)
                req.value.Add(item.data.ID);
            else
                req.value.Add(0);
        }
        uint cost = 0;
        bool isVip = false;
        if (currentRightSelect && currentRightSelect.data != null)
        {
            if (currentLeftSelect)
            {
                if (currentLeftSelect.data != null && currentLeftSelect.data.ID == currentRightSelect.data.ID)
                {
                    req.value[currentLeftSelect.index] = 0;
                }
                else
                {

                    req.value[currentLeftSelect.index] = currentRightSelect.data.ID;
                }
            }
            else
            {
                req.value[0] = currentRightSelect.data.ID;
            }


            cost = TankCoatingItemView.CaculateMoney(currentRightSelect.data);

            if (currentRightSelect.data.Condition == 1)
            {
                isVip = true;
            }

        }

        req.autoBuy = isAuto;
        req.tankid = Player.instance.currentSelectedTankID;
        req.type = 3;
        bool needReq = false;
        // A Condition 1 coating is sent only while the VIP time is still ahead of the server's
        // logic time; other coatings always go through.
        if (isVip)
        {
            if (Player.instance.VIP.vipTime - (int)SysEnv.logicSrvTime > 0)
            {
                needReq = true;
            }
        }
        else
        {
            needReq = true;
        }
        if (needReq)
        {
            // The request is sent only from the callback handed to UseCoin for this cost.
            UIAlert.UseCoin(cost, delegate()
            {
                Common.SendNewProto(req, true);
            });
        }
        else
        {
            UIMessageBox.Show(Common.Localized("高级涂装需要高级账号才能体验"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        }
    }
    void OnClickNoraml(GameObject go)
    {
        isNormalOpen = !isNormalOpen;
        normalCoatingGrid.gameObject.SetActive(isNormalOpen);
        // The button shows "up" while its grid is closed and "down" while it is open.
        normalClick.GetComponent<UIButton>().normalSprite = !isNormalOpen ? "up" : "down";
    }

    void OnClickVip(GameObject go)
    {
        isVipOpen = !isVipOpen;
        vipCoatingGrid.gameObject.SetActive(isVipOpen);
        if (!isVipOpen)
        {
            // The main grid's cell height is 80 with the VIP grid collapsed and 680 with it open;
            // Reposition lays the children out again with the new height.
            mainGrid.cellHeight = 80;
            mainGrid.Reposition();
        }
        else
        {
            mainGrid.cellHeight = 680;
            mainGrid.Reposition();
        }
        vipClick.GetComponent<UIButton>().normalSprite = !isVipOpen ? "up" : "down";
    }

    /// <summary>
    /// Saves the new auto-buy flag at once by resending the unchanged slot IDs, with no coin
    /// prompt.
    /// </summary>
    void OnClickAuto(GameObject go)
    {
        isAuto = !isAuto;
        autoIcon.gameObject.SetActive(isAuto);
        notautoIcon.gameObject.SetActive(!isAuto);
        TankItemSetReqRsp req = new TankItemSetReqRsp();
        req.value = new List<int>();
        foreach (TankCoatingItemView item in currentCoatingList)
        {
            if (item.data != null)
                req.value.Add(item.data.ID);
            else
                req.value.Add(0);
        }
        req.autoBuy = isAuto;
        req.tankid = Player.instance.currentSelectedTankID;
        req.type = 3;
        Common.SendNewProto(req, true);
    }

    public override void OnExit()
    {
        // Undoes the registration made in OnInit.
        Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.CoatingItemSetRsp, this);
        UIWareHouseTankCamera.Far();
    }

    /// <summary>
    /// Refresh must run before slot 0 is selected, because the slots' data comes from RefreshTank.
    /// The tweens are rewound and disabled so none plays until zoom is clicked.
    /// </summary>
    public override void OnInit(Parameters param)
    {
        Refresh();
        leftTweenPosition.ResetToBeginning();
        rightTweenPosition.ResetToBeginning();
        zoomTweenPosition.ResetToBeginning();
        leftTweenPosition.enabled = false;
        rightTweenPosition.enabled = false;
        zoomTweenPosition.enabled = false;

        OnSelectLeftCoating(currentCoatingList[0].gameObject);
        UIEventListener.Get(auto.gameObject).onClick = OnClickAuto;
        UIEventListener.Get(vipClick.gameObject).onClick = OnClickVip;
        UIEventListener.Get(normalClick.gameObject).onClick = OnClickNoraml;
        UIEventListener.Get(buy.gameObject).onClick = OnClickBuy;
        UIEventListener.Get(zoom.gameObject).onClick = OnClickZoom;
        UIEventListener.Get(share.gameObject).onClick = OnClickShare;
        Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.CoatingItemSetRsp, this);

    }

    /// <summary>
    /// Only CoatingItemSetRsp is registered, so each such response rebuilds the whole screen; the
    /// event's contents are not read.
    /// </summary>
    public override void OnEvent(DortaLix.Event e)
    {

        Refresh();
    }
}

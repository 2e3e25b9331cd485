/*
 * Builds one row of the gift shop list and its small item icons. ShopGiftSpriteItem sets a sprite
 * named after an item key. ShopGiftItemView fills the row from a RechargeGift, lists its items
 * through that sprite template and updates the remaining time every frame. Clicking the row's
 * background makes it the parent ShopGiftView's selection and publishes it to
 * ShopGiftItemDetail.rdata. Clicking info opens the parent's detail panel for this gift.
 */
using System.Collections.Generic;
using UnityEngine;

using Table;


public class ShopGiftSpriteItem : UIScrollItemInterface<Table.RechargeGift.GiftItem>
{
    public UISprite icon;

    void Awake()
    {
        icon = GetComponent<UISprite>();
    }

    public override void Refresh(RechargeGift.GiftItem data)
    {
        icon.spriteName = data.key.ToString(); ;
    }
}

public class ShopGiftItemView : UIScrollItemInterface<RechargeGift, ShopGiftView>
{
    public UILabel giftName;
    public UILabel discount;
    public UILabel leftTime;
    public UIGrid gridItems;
    public UISprite item;
    public UILabel money;
    public UITexture icon;
    public UISprite select;

    public GameObject info;
    public RechargeGift data;  
    public UISprite bg;
    public ShopGiftSpriteItem itemSprite; 

    void Awake()
    {
        itemSprite = NGUITools.AddMissingComponent<ShopGiftSpriteItem>(item.gameObject);
    }

    void Start()
    {
    }

    void Update()
    {
        // Update does nothing until Refresh has stored a gift. A TimeLimit of "0" means no end
        // time; any other value is read as the end time in server seconds.
        if (data != null)
        {
            if (data.TimeLimit != "0")
            {
                leftTime.text = Common.GetVIPTime(uint.Parse(data.TimeLimit) - SysEnv.logicSrvTime);
            }
            else
            {
                leftTime.text = string.Empty;
            }
        }
    }

    public override void Refresh(RechargeGift data)
    {
        itemSprite = NGUITools.AddMissingComponent<ShopGiftSpriteItem>(item.gameObject);


        this.data = data;
        PriceInfo priceInfo = new PriceInfo();
        // The store price lookup uses the iOS product id. If it leaves the price string empty, the
        // table Price is shown instead.
        ShopData.GetPriceInfo(data.IAPIDIOS, ref priceInfo);
        giftName.text = data.Name;
        discount.text = string.Format("-{0}%", data.Discount);

        if (data.TimeLimit != "0")
        {
            leftTime.text = Common.GetVIPTime(uint.Parse(data.TimeLimit) - SysEnv.logicSrvTime);
            leftTime.gameObject.SetActive(true);
        }
        else
        {
            leftTime.text = string.Empty;
            leftTime.gameObject.SetActive(false);
        }

        List<RechargeGift.GiftItem> list = data.GetItems();

        UIController.Refresh(gridItems, list, itemSprite, this);

        money.text = string.IsNullOrEmpty(priceInfo.price) ? data.Price.ToString() : priceInfo.price;
        icon.mainTexture = ResManager.Load(data.Icon, this) as Texture;

        select.gameObject.SetActive(false);

        UIEventListener.Get(info.gameObject).onClick = OnClickDetail;

        UIEventListener.Get(bg.gameObject).onClick = OnSelectItem;


    }

    public void OnSelectItem(GameObject go)
    {
        // The clicked object is the bg sprite, so its parent's view is the row being selected.
        var childView = go.transform.parent.GetComponent<ShopGiftItemView>();

        // Clear the previous row's highlight before moving the selection to the new row.
        if (parent.select)
        {
            parent.select.select.gameObject.SetActive(false);
        }


        parent.select = childView;

        parent.select.select.gameObject.SetActive(true);

        parent.detail.text = string.Join(" + ", parent.select.data.GetGiftDescList().ToArray());
        parent.currentPrice.text = money.text;

        // The detail panel reads this static value in OnEnable, so it shows the last selected
        // gift.
        ShopGiftItemDetail.rdata = parent.select.data;
    }

    private void OnClickDetail(GameObject go)
    {
        if (parent.detailView)
        {
            parent.detailView.gameObject.SetActive(true);
            parent.detailView.Refresh(data);
        }
    }
}

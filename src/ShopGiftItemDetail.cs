/*
 * Detail panel for one recharge gift. Each time it is enabled it refreshes from the static rdata,
 * then fills the header view, the item grid, the discount and the description. Clicking the close
 * object hides it.
 */
using UnityEngine;
using Table;


public class ShopGiftItemDetail : MonoBehaviour
{
    public ShopGiftItemView itemView;
    public UIGrid itemGrid;
    public GameObject item;
    public UILabel discount;
    public UILabel desc;
    
    public GameObject close;

    public ShopGiftItem shopGiftItem;
    public static RechargeGift rdata;

    public void Awake()
    {
        UIEventListener.Get(close).onClick = (go) => gameObject.SetActive(false);

        shopGiftItem = NGUITools.AddMissingComponent<ShopGiftItem>(item);
    }

    void OnEnable()
    {
        Refresh(rdata);
    }
    
    public void Refresh(RechargeGift data)
    {
        if (itemView)
            itemView.Refresh(data);

        var list = data.GetAllItems();
        // The count is read once, so each entry with key 100 appends one key 5, value 1 entry, and
        // the appended entries are not scanned again.
        for (int i = 0, count = list.Count;  i < count; ++i)
        {
            if (list[i].key == 100)
                list.Add(new RechargeGift.GiftItem( ){key=5, value=1});
        }

        UIController.Refresh(itemGrid, list, shopGiftItem, this);
        discount.text = string.Format(Common.Localized("本次购买将节省{0}%"), data.Discount);
        desc.text = Common.Localized(data.Desc);
    }

}

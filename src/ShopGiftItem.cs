/*
 * Shows one gift entry as a text line, putting a dash before the table description built from the
 * item's key and value.
 */
using Table;
using UnityEngine;

public class ShopGiftItem : UIScrollItemInterface<Table.RechargeGift.GiftItem>
{
    public UILabel text;

    public void Awake()
    {
        text = GetComponent<UILabel>();
    }

    public override void Refresh(RechargeGift.GiftItem data)
    {
        text.text = string.Format("- {0}", RechargeGift.GetDesc(data.key, data.value));

    }
}

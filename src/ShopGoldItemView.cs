/*
 * Fills one gold package row from a Recharge record and a store price. It shows the total gold, a
 * sprite named "gold" plus the record ID, and the base-plus-bonus split.
 */
using UnityEngine;

using Table;

public class ShopGoldItemView : MonoBehaviour
{
    public Recharge data;
    public UISprite bg;
    public UISprite select;
    public UISprite icon;
    public UILabel goldName;
    public UILabel price;
    public UILabel extra;

    void Start()
    {
    }

    void Update()
    {
    }

    internal void Refresh(Recharge recharge, string _price, string _title)
    {
        goldName.text = (recharge.Gold + recharge.ExtraGold) + Common.Localized("金币");
        uint n = recharge.ID;
        icon.spriteName = "gold" + n.ToString();

        // With an empty price string, the price and extra labels keep their previous text.
        if (_price.Length > 0)
        {
            price.text = _price;
            if (recharge.ExtraGold > 0)
            {
                extra.text = recharge.Gold + " + " + recharge.ExtraGold;
            }
            else
            {
                extra.text = recharge.Gold + "";
            }

        }
        select.gameObject.SetActive(false);
    }
}

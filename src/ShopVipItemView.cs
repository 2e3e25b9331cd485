/*
 * One VIP offer in the grid: an icon chosen by duration, the duration text, the price and the
 * struck-through original price.
 */
using UnityEngine;
using DortaLix;

public class ShopVipItemView : MonoBehaviour
{
    public Table.Vip data;
    public UISprite bg;
    public UISprite select;

    public UISprite  icon;

    public UILabel goldName;
    public UILabel price;
    public UILabel extra;

	void Start () {
	
	}
	
	void Update () {
	
	}

    internal void Refresh(Table.Vip recharge)
    {
        icon.spriteName = "vip" + recharge.Day;
        // Days become seconds after widening to long: 30 days gives 2592000.
        goldName.text = Common.GetVIPTime((long)recharge.Day * 24 * 3600);

        price.text = recharge.Price.ToString();

        extra.text = "[s]" + recharge.OriginalPrice.ToString()+ "[-]";
        select.gameObject.SetActive( false);
    }
}

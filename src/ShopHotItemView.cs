/*
 * Draws one promoted gift offer: its icon, a discount shown as "-20%" for Discount 20, its price
 * and the time left.
 */
using UnityEngine;
using DortaLix;

public class ShopHotItemView : UIScrollItemInterface<Table.RechargeGift>
{
    public UITexture icon;
    public UILabel leftTime;

    public UILabel discount;
    public UILabel money;

    public override void Refresh(Table.RechargeGift data)
    {
        icon.mainTexture = ResManager.Load(data.Icon, this, ObjectState.State.Normal) as Texture;
        discount.text = string.Format("-{0}%", data.Discount);
        money.text = data.Price.ToString();

        // TimeLimit "0" means no limit and hides the label; otherwise a limit of 1000 at server
        // time 400 formats 600.
        if (data.TimeLimit != "0")
        {
            leftTime.text = Common.GetVIPTime((long)(uint.Parse(data.TimeLimit) - SysEnv.logicSrvTime));
            leftTime.gameObject.SetActive(true);
        }
        else 
        {
            leftTime.text = string.Empty;
            leftTime.gameObject.SetActive(false);
        }
    }
}

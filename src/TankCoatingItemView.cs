/*
 * Shows one tank coating entry in a list. Refresh stores the table row and index, loads the
 * coating texture, shows a price from CaculateMoney, hides the selection sprite and sets the mask.
 * CaculateMoney reads the player's currently selected tank, so that tank must be set before any
 * item is refreshed.
 */
using UnityEngine;
using Table;

public class TankCoatingItemView : MonoBehaviour {
    /// <summary>
    /// 涂装图片
    /// </summary>
    public UITexture coatingTexture;
    /// <summary>
    /// 涂装价格
    /// </summary>
    public UILabel money;
    /// <summary>
    /// 选择状态
    /// </summary>
    public UISprite select;
    /// <summary>
    /// 数据信息
    /// </summary>
    public Table.TankCoating data;
    /// <summary>
    /// 记录当前Item为第几个
    /// </summary>
    public int index;

    public UISprite mask;
    public void Refresh(Table.TankCoating data, int index, bool isVip = false)
    {
        this.data = data;
        coatingTexture.mainTexture = ResManager.Load("Coating/" + data.CoatingRes, this, ObjectState.State.Normal) as Texture;
        uint m = CaculateMoney(data);
        money.text = m.ToString();
        if (select.gameObject.activeSelf)
        {
            select.gameObject.SetActive(false);
        }
        this.index = index;
        if (isVip)
        {
            // For VIP items, the mask is shown only when the VIP time minus the server time is
            // negative. For example, a vipTime of 100 at server time 150 gives -50, so the mask is
            // shown. Non-VIP items never show the mask.
            ShowMask((DataProxy.Get<DataWrapper.PlayerVIP>().vipTime - (int)SysEnv.logicSrvTime) < 0);
        }
        else
        {
            ShowMask(false);
        }
    }
    /// <summary>
    /// Show or Hide Mask
    /// </summary>
    /// <param name="show"></param>
    public void ShowMask(bool show)
    {
        if (mask.gameObject)
        {
            mask.gameObject.SetActive(show);
        }
    }
    /// <summary>
    /// 计算价格
    /// </summary>
    /// <param name="data"></param>
    public static uint CaculateMoney(Table.TankCoating data)
    {
        // The level surcharge is added to the base price. For example, Price 100, LevelPrice 20
        // and tank level 3 give 100 + 3*20 = 160.
        return (data.Price) + (uint)DataWrapper.Player.instance.currentSelectedTank.level * data.LevelPrice;
    }
}

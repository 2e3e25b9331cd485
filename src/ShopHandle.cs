/*
 * Network handler for shop replies. OnRegister hooks the Apple recharge and VIP purchase
 * responses; each hides the loading indicator, then notifies the SDK or shows a success tip.
 */
using UnityEngine;

using Message;
using DortaLix;

public class ShopHandle : NetInterface
{
    public void OnRegister()
    {
        Message.Proto.delegate_AppaleRechargeRsp += onAppleRechargeRsp;
        Message.Proto.delegate_BuyVipReqRsp += OnBuyVip;
    }

    public static void onAppleRechargeRsp(Message.AppaleRechargeRsp rsp)
    {
        Common.HideLoading();

        SDKManager.RechargeOk();
        Debug.Log("onAppleRechargeRsp:"+ rsp.code);
    }

    public static void SendAppaleRechargeReq(string str)
    {
        Message.AppaleRechargeReq req = new AppaleRechargeReq();
        // The receipt string is copied into the request's base64code field before sending.
        req.base64code.CopyData(str);
        Common.SendNewProto(req);

        var len = req.base64code.GetLength();
    }

    void OnBuyVip(BuyVipReqRsp p)
    {
        Common.HideLoading();
        // The tip shows the day count from the Vip table row whose id the reply carries.
        UIMessageBox.ShowTip(Common.Localized("购买Vip") + Table.Vip.Get((uint)p.id).Day + Common.Localized("成功！"));
    }

    public void OnUnRegister()
    {       
        Message.Proto.delegate_BuyVipReqRsp -= OnBuyVip;
    }
}

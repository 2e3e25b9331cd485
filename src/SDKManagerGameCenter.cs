/*
 * Implements the Game Center backend. Start authenticates the user, a failed login simply retries
 * authentication, and a successful login stores the user and display names before starting the
 * Initialize coroutine. Purchases and product queries go through Common, and product info
 * responses are passed on as an IAP_INFO event.
 */
using UnityEngine;

using DortaLix;

public class SDKManagerGameCenter : SDKManagerInterface
{
    public override void Start()
    {
        Common.AuthenticateGameCenterUser();
    }

    public override void Awake()
    {
        type = SDKType.GameCenter;
    }

    public override void Pay(string id)
    {
        Debug.Log("SDKManagerGameCenter : pay : " + id);
        Common.BuyProduct(id);
    }

    public override void GetPayInfo(string orderInfo)
    {
        Debug.Log("SDKManagerGameCenter : getPayInfo " + orderInfo);
        Common.SendRequestProductData(orderInfo);
    }

    public override void OnPaySuccess(string str)
    {
        UIMessageBox.Show(Common.Localized("充值成功"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);

        // After the success message, the string from native code is sent to the server as the
        // recharge request.
        ShopHandle.SendAppaleRechargeReq(str);
    }

    public override void OnPayFailed(string str)
    {
        UIMessageBox.Show(Common.Localized("充值失败"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
    }

    public override void OnLoginSuccess(string userid_username)
    {
        // The expected form is "id^name". For example, "u1^Bob" sets userName to "u1" and
        // displayName to "Bob". Any other number of parts stores the whole string as userName and
        // leaves displayName unchanged.
        string[] sArray = userid_username.Split('^');

        if (sArray.Length == 2)
        {
            SDKManager.userName = sArray[0];
            SDKManager.displayName = sArray[1];
            Debug.Log("SDKManagerGameCenter : OnLoginSuccess " + SDKManager.userName + "disanme:" + SDKManager.displayName);
        }
        else
        {
            SDKManager.userName = userid_username;
            Debug.Log("SDKManagerGameCenter : OnLoginSuccess " + SDKManager.userName );
        }

        SDKManager.sdk.StartCoroutine(Initialize.Init());
    }

    public override void OnLoginFailed(string strError)
    {
        Common.AuthenticateGameCenterUser();
    }

    public override void OnReceiveResponse(string iapInfos)
    {
        Debug.Log("SDKManagerGameCenter : OnReceiveResponse : " + iapInfos);
        EventManager.Instance.FireEvent(GameEventType.IAP_INFO, iapInfos);
    }
}

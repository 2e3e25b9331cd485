/*
 * Provides the base backend with default behavior. Most hooks are empty, GetPayInfo only logs its
 * argument, Awake sets the type to Editor, and Start launches Initialize.Init through
 * SDKManager.sdk. Subclasses override only the hooks their platform needs.
 */
using UnityEngine;
public class SDKManagerInterface
{
    public enum SDKType
    {
        Editor = 0,
        SolvoNex,
        TapTap,
        GameCenter
    }

    public SDKType type;

    public virtual void RechargeOk()
    {
    }

    public virtual void Exit()
    {
    }

    public virtual void Logout()
    {
    }

    public virtual void GetPayInfo(string orderInfo)
    {
        Debug.LogFormat("not implenment args {0}", orderInfo);
    }

    public virtual void Pay(string id)
    {
    }

    public virtual void UpdateInfo()
    {
    }

    public virtual void EnterGame()
    {
    }

    public virtual void CreateRole()
    {
    }

    public virtual void Awake()
    {
        type = SDKType.Editor;
    }

    public virtual void Start()
    {
        // Depends on SDKManager.sdk, which SDKManager.Awake sets before its own Start calls this
        // method.
        SDKManager.sdk.StartCoroutine(Initialize.Init());
    }

    public virtual void OnDestroy()
    {

    }

    public virtual void OnPaySuccess(string str)
    {

    }

    public virtual void OnPayFailed(string str)
    {
    }

    public virtual void OnLoginSuccess(string userid_username)
    {
    }

    public virtual void OnLoginFailed(string strError)
	{
	}

    public virtual void OnReceiveResponse(string iapInfos)
	{
	}
}

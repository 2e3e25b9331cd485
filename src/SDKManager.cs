/*
 * Acts as the Unity-side SDK hub: a persistent MonoBehaviour that installs the SolvoNex backend
 * and forwards static calls such as Pay, Logout or EnterGame to it, skipping each call when no
 * backend is set. Its instance methods receive callbacks from native code and pass most of them on
 * to the backend. It also keeps the Android activity for direct Java calls used for event logging
 * and payment verification. It tracks whether a purchase has started and captures the screen for
 * sharing.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using DortaLix;
public class SDKManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, and backends use it to start coroutines, so they depend on Awake having run
    /// first.
    /// </summary>
    public static SDKManager sdk;
    public static string userName = string.Empty;
    public static string displayName = string.Empty;
    /// <summary>
    /// The active backend. Every forwarding method checks it for null, so calls made before Awake
    /// or after teardown do nothing.
    /// </summary>
    protected static SDKManagerInterface instance;
    static AndroidJavaClass javaClass;
    static AndroidJavaObject javaObject;

    /// <summary>
    /// Set to true when Pay starts and back to false in RechargeOk.
    /// </summary>
    public static bool isBStartPay = false;
    /// <summary>
    /// The backend is fixed to SolvoNex here. The Android activity is looked up at startup so that
    /// LogEvent and VerifyPay can call into Java.
    /// </summary>
    protected void Awake()
    {
        sdk = this;
        DontDestroyOnLoad(gameObject);
        instance = new SDKManagerSolvoNex();
        javaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        javaObject = javaClass.GetStatic<AndroidJavaObject>("currentActivity");
        // The backend's Awake runs last, after the Java handles exist, and sets the backend's
        // SDKType.
        instance.Awake();
    }

    //验证SolvoNex支付的数据
    public static void VerifyPay(string dataSignature, string purchaseData)
    {
        if (null != javaObject)
        {
            // The loading indicator is shown before the signature and purchase data go to Java,
            // and the verification callbacks near the end of the class hide it.
            Common.ShowLoading("Velidating payment", 30);
            javaObject.Call("AppsFlyerVerify", dataSignature, purchaseData);        
        }
    }

    protected void OnDistroy()
    {
        if(instance != null)
        {
            instance.OnDestroy();
            // After the backend is cleared, every later static forwarding call does nothing.
            instance = null;
        }
        sdk = null;
    }

    protected void Start()
    {
        if (instance != null)
        {
            instance.Start();
        }
    }

    public static void RechargeOk()
    {
        isBStartPay = false;
        if (instance != null)
        {
            instance.RechargeOk();
        }
    }

    public static void Exit()
    {
        // Quitting is confirmed through a message box. Only the confirm action notifies the
        // backend and quits the game, and the cancel action does nothing.
        string str = "是否要退出游戏";
        UIMessageBox.Show(str, () =>
        {
            if (instance != null)
            {
                instance.Exit();
            }
            Common.QuitGame();
        },
        () => {
            
        });
    }

    public static void Logout()
    {
        if (instance != null)
        {
            instance.Logout();
        }
    }

    public static void GetPayInfo(string orderInfo)
    {
         if (instance != null)
        {
            instance.GetPayInfo(orderInfo);
        }
    }

    public static void Pay(string id)
    {
        isBStartPay = true;
        if (instance != null)
        {
            instance.Pay(id);
        }
    }

    public static void UpdateInfo()
    {
        if (instance != null)
        {
            instance.UpdateInfo();
        }
    }

    public static void EnterGame()
    {
        if (instance != null)
        {
            // The "EnterGame" event is logged only when a backend exists, and it is logged before
            // the backend's own EnterGame runs.
            LogEvent("EnterGame");
            instance.EnterGame();
        }
    }

    public static void CreateRole()
    {
        if (instance != null)
        {
            instance.CreateRole();
        }
    }

    //unity -> android
    public static void LogEvent(string name)
    {
        if (null != javaObject)
        {
            javaObject.Call("logEvent", name);
        }
    }

    public static void AdjustEvent(string name)
    {
    }

    public static void LogPay(string name, int count)
    {
    }

    public static void LogPlayerLV(int lv)
    {
    }

    //android -> unity
    public void OnPaySuccess(string str)
    {
        if (instance != null)
        {
            instance.OnPaySuccess(str);
        }
    }

    public void OnPayFailed(string str)
    {
        if (instance != null)
        {
            instance.OnPayFailed(str);
        }
    }

    public void OnLoginSuccess(string userid_username)
    {
        if (instance != null)
        {
            instance.OnLoginSuccess(userid_username);
        }
    }

    public void OnLoginFailed(string strError)
    {
        if (instance != null)
        {
            instance.OnLoginFailed(strError);
        }
    }

    public void OnReceiveResponse(string iapInfos)
	{
		if(instance != null)
		{
			instance.OnReceiveResponse(iapInfos);
		}
	}

    public static void Share(string content)
    {
        // The capture runs as a coroutine on SystemLoader's instance, because this method is
        // static.
        SystemLoader.Instance.StartCoroutine(TakeSSAndShare(content));
    }

    static IEnumerator TakeSSAndShare(string content)
    {
        // Waiting for the end of the frame lets ReadPixels read the fully rendered screen.
        yield return new WaitForEndOfFrame();

        Texture2D ss = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        ss.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        ss.Apply();

        // Every share writes to the same file name in the temporary cache folder, so each new
        // share overwrites the previous image.
        string filePath = Path.Combine(Application.temporaryCachePath, "shared img.png");
        File.WriteAllBytes(filePath, ss.EncodeToPNG());
        // The texture is only needed to produce the PNG bytes, so it is destroyed once the file is
        // written.
        Destroy(ss);

        new NativeShare().AddFile(filePath, null)
            .SetSubject("SD TankWar")
            .SetText(content)
            .Share();
    }

    public void OnPayVelidatedSucc(string s)
    {
        // Only a key found in MyIAPManager.verifyDic is completed. Its stored value is sent as the
        // recharge request, PaySucc fires, and the entry is removed so the same key cannot be sent
        // twice. An unknown key only hides the loading indicator.
        if(MyIAPManager.verifyDic.ContainsKey(s))
        {
            string str = MyIAPManager.verifyDic[s];

            ShopHandle.SendAppaleRechargeReq(str);
            EventManager.Instance.FireEvent(GameEventType.PaySucc);

            MyIAPManager.verifyDic.Remove(s);

            LogEvent("Pay_VelidateSucc");
        }
        Common.HideLoading();
    }

    public void OnPayVelidatedFail(string s)
    {
        // A failure shows the string received from native code and also closes the loading
        // indicator opened by VerifyPay.
        UIMessageBox.Show("Payment velidate failed: " + s, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
        LogEvent("Pay_VelidateFail");
        Common.HideLoading();
    }
}

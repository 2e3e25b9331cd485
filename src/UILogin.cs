/*
 * Drives the login screen. Start prepares the battle settings and begins an authentication
 * coroutine, using saved credentials or the device ID alone, then fills the protocol, client and
 * resource version labels. OnLogin takes the SDK user name and passes it to LoginIPServer, which
 * stores it in the static channel id and starts the login step of the IP server manager.
 */
using System.Collections;
using System.Collections.Generic;
using LitJson;
using Message;
using UnityEngine;
using System;
using DortaLix;

public class UILogin : MonoBehaviour
{
    public GameObject m_loginFrame;
    public UIInput m_inputAccount;
    public static UILogin instance;
    public static string m_channel_uuid = string.Empty;
    public UILabel protoVersion = null;
    public UILabel clientVersion = null;
    public UILabel resVersion = null;

    #region Unity

    /// <summary>
    /// Only the first instance is stored in the static field; later ones leave it unchanged.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {
        UIBattleSetting.GlobalInit();
       
        if (UILoading.instance != null)
        {
            UILoading.instance.SetComplete();
        }
      
        // Saved credentials are kept as one string, with the name and the password joined by '|'.
        string namepass = "namepass";
        string deviceID = Common.GetDeviceID();
        if (GamePlayerPrefs.HasKey(namepass))
        {
            string namepassstr = GamePlayerPrefs.GetString(namepass);
            string name = namepassstr.Split('|')[0];
            string pass = namepassstr.Split('|')[1];
            StartCoroutine(SolvoNexAuth.Login(name, pass, deviceID));
            
        }
        else
        {
            StartCoroutine(SolvoNexAuth.Login(deviceID));
        }
        protoVersion.text = (6u).ToString();
        clientVersion.text = Common.AppVersion();
        resVersion.text = Version.LoadVersion().ToString();
        Util.Log("[UILogin] Start !");
    }

    private void CreateMemoryShowUI()
    {
        GameObject memoryObject = new GameObject("MemoryDisplayer");
        MemoryDisplay m = memoryObject.AddComponent<MemoryDisplay>();
    }

    void Update()
    {

    }

    /// <summary>
    /// Hides the login frame when the game isn't running and performs the SDK login step. It then
    /// waits one frame plus half a second before adding the authentication panel to the UI.
    /// </summary>
    IEnumerator ShowStartUp()
    {
        if (!SysEnv.isGameRun)
        {
            m_loginFrame.SetActive(false);
        }
       
        yield return null;
        
        SDK_Login();

        yield return null;

        yield return new WaitForSeconds(0.5f);

        GameObject login_object = Common.GenerateResource("UI/UIAuthPanel", ObjectState.State.Normal);
        Common.AddToUI(login_object);
           
    }

    private void SDK_Login()
    {
        SystemConfig.Destroy();
        m_loginFrame.SetActive(false);
    }

    #endregion
    public void OnLogin(GameObject go = null)
    {
        SDKManager.LogEvent("SDK_LoginSucc");
        string username = SDKManager.userName;

        // An empty SDK user name stops the login with a message box.
        if (string.IsNullOrEmpty(username))
        {
            UIMessageBox.Show("用户名不能为空", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            return;
        }
        LoginIPServer(username);

    }
    public void LoginIPServer(string userName)
    {
        Common.ShowLoading(10.0f);
        // Logging in again with the same channel id while the game runs is flagged as a relogin.
        // The id is compared before it is overwritten below.
        if (SysEnv.isGameRun && UILogin.m_channel_uuid == userName)
        {

        SysEnv.isReLogin = true; 
        UnityEngine.Debug.Log("[UILogin] OnLogin reLogin !");
        }
        Util.Log("[UILogin] OnLogin !");
         
        
        m_channel_uuid = userName;
        Common.InitIpServerManager(LoginManager.Step.login);
       
    }

}

/*
 * Runs the start screen before entering the game. Awake wires the buttons, the name-input cleaner
 * and the socket-connected callback. Start resets player data and shows the server state, versions
 * and notice. OnStart checks reachability, maintenance and the token, then either calls enterGame
 * at once or connects the main socket, after which OnEvent calls enterGame. enterGame begins the
 * login and schedules TimeOut, which reports the SysEnv.networkState set along this path unless
 * resetHandler cancels it first.
 */
using UnityEngine;
using System;

public class UIStart : MonoBehaviour
{
    public GameObject m_frameStart;
    public UILabel m_labelName;

    public GameObject m_inputNameFrame;
    public UILabel m_labelServerName;
    public UISprite m_spriteServerState;

    public UILabel m_uuidNumber;

    public GameObject onchange;
    public GameObject onCreate;
    public GameObject onRandomName;
    public GameObject onStart;
    public static UIStart instance;

    public UISprite progress;
    public UILabel protoVersion;
    public UILabel codeVersion;
    public UILabel resVersion;
    /// <summary>
    /// Guards against repeated start taps. Failures and showErrorInfo clear it, and OnChange works
    /// only while it is false.
    /// </summary>
    public bool isStartClicked = false;

    /// <summary>
    /// OnCreatePlayer returns at once while this is false. The shown code sets it back to true
    /// after an empty name and in OnRequestPlayerLoginError_NoUser.
    /// </summary>
    public bool canCreat = true;

    public GameObject notice;
     public GameObject btnNotice;
    public void Awake()
    {
        UIEventListener.Get(onchange).onClick = OnChange;
        UIEventListener.Get(onCreate).onClick = OnCreatePlayer;
        UIEventListener.Get(onRandomName).onClick = OnRollName;
        UIEventListener.Get(onStart).onClick = OnStart;

        // VelidateName runs on every change of the name input.
        m_labelName.gameObject.GetComponent<UIInput>().onChange.Add(new EventDelegate(VelidateName));

        // With no notice text the notice button is hidden; otherwise tapping it opens the notice
        // panel.
        if (string.IsNullOrEmpty(SysEnv.notice))
        {
            btnNotice.SetActive(false);
        }
        else
        {
            UIEventListener.Get(btnNotice).onClick = delegate (GameObject go) {
                notice.SetActive(true);
            };
        }        
        // Completing the main-socket connection started in OnStart reaches enterGame through this
        // callback.
        Dispatcher.Instance.onConnected = OnEvent;
    }

    void OnDestroy()
    {
        instance = null;
    }

    private int avater = 1;
    public int connectCount = 3;
    void Start()
    {
        // Cached data is cleared and Player.instance rebound before anything else reads it.
        DataProxy.Clear();
        DataWrapper.Player.instance = DataProxy.Get<DataWrapper.Player>();
        Singleton<GameSetting>.Instance.Init();

        float time;
        if (!string.IsNullOrEmpty(SysEnv.svrMessage))
        {
            time = 5.0f;
            UIMessageBox.Notify(Common.Localized(SysEnv.svrMessage), time);
        }
        
        UIIPServer.IPServerData s_data = SysEnv.selectServerData;
        // States 1 to 4 map to green, yellow, red and grey; any other value leaves the colour
        // unchanged. State 4 is also the one OnStart refuses as maintenance.
        switch (SysEnv.serverState)
        {
            case 1:
                m_spriteServerState.color = Color.green;
                break;
            case 2:
                m_spriteServerState.color = Color.yellow;
                break;
            case 3:
                m_spriteServerState.color = Color.red;
                break;
            case 4:
                m_spriteServerState.color = Color.grey;
                break;
        }
        m_labelServerName.text = s_data.name;
        Common.DestroyIpServerManager();
        // instance is set in Start, not Awake, and is cleared again in OnDestroy.
        instance = this;
        if (m_uuidNumber != null)
        {
            m_uuidNumber.text = SysEnv.userID + "";
        }
        protoVersion.text = 6u.ToString();
        codeVersion.text = Common.AppVersion();
        resVersion.text = Version.LoadVersion().ToString();
        // For a relogin the start runs automatically. Passing null skips the double-tap guard in
        // OnStart, and the flag is cleared so this happens once.
        if (SysEnv.isGameRun && SysEnv.isReLogin)
        {
            OnStart(null);
            SysEnv.isReLogin = false;
        }

        // showNotice 0 hides the notice. 1 shows it only when notice text exists. 2 always shows
        // it and locks its clicks unless the channel id equals 10250. Other values leave the panel
        // as it is.
        switch (SysEnv.showNotice)
        {
            case 0:
                notice.SetActive(false);
                break;
            case 1:
                if (string.IsNullOrEmpty(SysEnv.notice))
                {
                    notice.SetActive(false);
                }
                else
                {
                    notice.SetActive(true);
                }
                break;
            case 2:
                Debug.Log("苹果审核 " + Common.IPSERVER_CHANNE_ID);
                notice.SetActive(true);//显示公告
                if (Common.IPSERVER_CHANNE_ID != 10250)
                {
                    notice.GetComponent<UINotice>().locked = true;//屏蔽公告的点击
                }
                else
                {
                    notice.GetComponent<UINotice>().locked = false;//不屏蔽公告的点击
                }
                break;
        }
    }

    /// <summary>
    /// Besides hiding the name input, this sets isStartClicked so later start taps are ignored.
    /// </summary>
    public void SetCreateDisVis()
    {
        if (m_inputNameFrame != null)
            m_inputNameFrame.SetActive(false);

        isStartClicked = true;

        Common.HideLoading();
    }

    string RollName()
    {
        string name = Table.RandomName1.RandomPlayerName();
        return name;
    }

    public void OnEvent(string socketName)
    {
        if (socketName == SocketFactory.MAIN_SOCKET_NAME)
        {
            enterGame();
        }
    }

    public void OnStart(GameObject go)
    {
        // A real tap while a start is already in progress is ignored; a programmatic call with
        // null always proceeds.
        if (isStartClicked && go != null)
		{
			return ;
		}
		isStartClicked = true;

        // Each early failure resets isStartClicked so the player can try again.
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIMessageBox.Show("NotReachable", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            isStartClicked = false;
            return;
        }

        if (SysEnv.serverState == 4)
        {
            UIMessageBox.Notify(Common.Localized("服务器维护中"), 2f);
            isStartClicked = false;
            return;
        }

        Common.DestroyIpServerManager();

        if (LoginManager.instance != null)
        {
            GameObject.Destroy(LoginManager.instance.gameObject);
        }

        // An unusable token sends the flow back to the IP server manager at its token step instead
        // of connecting.
        if (isTokenFail())
        {
            SysEnv.isToKenEnterGame = true;
            Common.InitIpServerManager(LoginManager.Step.token);
            Util.Log("[UIStart] OnStart token 失效！");
            return;
        }
        else
        {
            // When already connected, the game is entered now. Otherwise the state is marked
            // SOCKET_NO_CONNECT, which is what showErrorInfo reports if the flow stops here.
            if (SocketFactory.mainSocket != null && SocketFactory.mainSocket.isConnect()) // 已经连上WIFI的请求
            {
                enterGame();
            }
            else //未连接的请求
            {
                SysEnv.networkState = SysEnv.NETWORK_STATE.SOCKET_NO_CONNECT;
                SystemLoader.ConnectMainSocket();
            }
        }
    }

    public void enterGame()
    {
        // Checked again because this is also reached through OnEvent, not only from OnStart.
        if (isTokenFail())
        {
            SysEnv.isToKenEnterGame = true;
            Common.InitIpServerManager(LoginManager.Step.token);
            Util.Log("[UIStart] enterGame token 失效！");
            return;
        }
        // Set before login begins, so a timeout with no later state change shows LOGIN_TIME_OUT.
        SysEnv.networkState = SysEnv.NETWORK_STATE.LOGIN_NO_CONNECT;
        Singleton<SafeLogin>.Instance.BeginLogin();
        SysEnv.SaveUserServerInfo();
        // Every constant handler is unregistered and the list cleared before the global handlers
        // are registered, so repeated calls do not stack old handlers.
        foreach (var handle in Dispatcher.const_handles)
        {
            handle.OnUnRegister();
        }
        Dispatcher.const_handles.Clear();
        GlobalMessageHandle.Register();
        // TimeOut fires after 20 seconds unless resetHandler cancels it.
        Invoke("TimeOut", 20f);
    }


    bool isTokenFail()
    {
        // The whole OR chain is the condition of the ?: operator. It is true for an empty or null
        // token, the literal "null", or a length of 4. In that case the embedded assignment also
        // sets networkState to TOKEN_NO_USE and the comparison yields true; otherwise the result
        // is false and the state is untouched.
        return string.IsNullOrEmpty(SysEnv.toKenStr) || SysEnv.toKenStr == "null" || SysEnv.toKenStr.Length == 4 ? (SysEnv.networkState = SysEnv.NETWORK_STATE.TOKEN_NO_USE) == SysEnv.NETWORK_STATE.TOKEN_NO_USE : false;
    }

    public void showErrorInfo()
    {
        // Cleared first so start can be tapped again whatever message follows. States not listed
        // show no box.
        isStartClicked = false;
        if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            UIMessageBox.Show("NotReachable", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            return;
        }
        switch (SysEnv.networkState)
        {
            case SysEnv.NETWORK_STATE.LOGIN_NO_CONNECT:
                UIMessageBox.Show("LOGIN_TIME_OUT", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                break;
            case SysEnv.NETWORK_STATE.TOKEN_NO_USE:
                UIMessageBox.Show("TOKEN_NO_USE", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                break;
            case SysEnv.NETWORK_STATE.SOCKET_NO_CONNECT:
                UIMessageBox.Show("SOCKET_NO_CONNECT", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                break;
            case SysEnv.NETWORK_STATE.LOGIN_CONNECTING:
                UIMessageBox.Show("LOGIN_CONNECTING", UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
                break;
        }
    }

    /// <summary>
    /// Called by name through Invoke and CancelInvoke, so renaming it breaks both string calls.
    /// </summary>
    void TimeOut()
    {
        Common.HideLoading();
        showErrorInfo();
    }

    public void resetHandler()
    {
        Common.HideLoading();
        CancelInvoke("TimeOut");
    }

    public void OnChange(GameObject go)
    {
        // The server can be changed only before start has been pressed.
        if (!isStartClicked)
        {
            Common.DestroyIpServerManager();
            Common.InitIpServerManager(LoginManager.Step.serverList);
        }
    }

    // 点击创建人物事件
    public void OnCreatePlayer(GameObject go)
    {
        if (!canCreat)
        {
            return;
        }
        int country = 1;
        int avater = 1;

        string name = m_labelName.text;
        // Cleaning trims the ends, removes spaces and newlines, then the regex removes surrogate
        // code units, which strips characters outside the basic plane such as most emoji. For
        // example, "Ab 😀\n" becomes "Ab 😀", then "Ab😀", then "Ab".
        name = name.Trim();
        name = name.Replace(" ", string.Empty);
        name = name.Replace(" ", string.Empty);///首字母有特殊字符
        name = name.Replace("\n", string.Empty);

        //检测是否有emoji表情
        name = System.Text.RegularExpressions.Regex.Replace(name, @"\p{Cs}", string.Empty);
        if(name.Length > 0)
        {
            // Length counts UTF-16 units after cleaning: 24 is accepted, 25 is rejected.
            if (name.Length > 24)
            {
                Debug.LogError("昵称长度不超过24");
                UIMessageBox.Show(Common.Localized("昵称长度不超过24"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            }
            else
            {
                // The player's name is stored locally before the create request is sent, under a
                // 10-second loading overlay.
                Common.ShowLoading(10f); // 请求超时时间
                Message.CreateRoleReq req = new Message.CreateRoleReq();
                req.userid = (int)(SysEnv.userID);
                req.name = name;
                req.country = 0;
                DataWrapper.Player.instance.name = name;
                Common.SendNewProto(req, true, false, 254u);
                SDKManager.CreateRole();
            }
        }
        else
        {
            UIMessageBox.Show(Common.Localized("昵称为空"), UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
            // The input is cleared so the player starts over.
            m_labelName.text = string.Empty;//清除名称
            canCreat = true;
        }
    }

    public void OnRollName(GameObject go)
    {
        m_labelName.text = RollName();
    }

    /// <summary>
    /// Handles a login that found no role. It cancels the timeout, allows creation, prefills a
    /// random name, and swaps the start frame and progress bar for the name panel.
    /// </summary>
    public void OnRequestPlayerLoginError_NoUser()
    {
        resetHandler();
        canCreat = true;
        m_labelName.text = RollName();
        m_frameStart.gameObject.SetActive(false);
        progress.gameObject.SetActive(false);
        ShowInputNamePanel();
    }

    public void OnRequestPlayerLogin()
    {
        ResManager.LoadLevel("Main");
    }

    public void ShowInputNamePanel()
    {
        if (m_inputNameFrame)
        {
            m_inputNameFrame.SetActive(true);
        }
    }

    public void HideInputNamePanel()
    {
        Common.HideLoading();
        if (m_inputNameFrame)
        {
            m_inputNameFrame.SetActive(false);
        }
    }

    public void VelidateName()
    {
        // The listed substrings are stripped from the raw input value, and the cleaned text is
        // written back into the input.
        string labelname = m_labelName.gameObject.GetComponent<UIInput>().value;
        labelname = labelname.Replace("\uE813", string.Empty);
        labelname = labelname.Replace("　test", string.Empty);
        labelname = labelname.Replace(" ", string.Empty);///首字母有特殊字符
        m_labelName.gameObject.GetComponent<UIInput>().value = labelname;
    }
}

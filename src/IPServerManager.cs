using DortaLix;
using RakNet;
using UnityEngine;

/// <summary>
/// Talks to the login server (SysEnv.ipServerAddress:ipServerPort) through TcpAgentClient for
/// LoginManager's stages: a step sends a request, and each reply fires the Login_* event the stage
/// waits for; LoginManager then hands the reply back (OnGetUserID, OnGetServerList, OnGetMail). At
/// the end of the login stage (Done(true)) it starts the server list stage. Made by
/// Common.InitIpServerManager, destroyed by Common.DestroyIpServerManager.
/// A request is framed as UIIPServer frames its own (which now sends through here): an int with the
/// body's byte count, then the body: the opcode byte, the channel id (Common.IPSERVER_CHANNE_ID),
/// then the opcode's fields. Replies are UTF-8 JSON whose "m" names the kind:
///   1 server list                          m 2  {"m":2,"s":[{"id","ip":"host:port","nm","st"}]}
///   3 user id: uint server id, string uuid m 4  {"m":4,"uid","sid","tk"} and maybe "s":{a server}
///   (sent by the login server on its own)  m 6  {"m":6,"ip":"host:port"}, the mail server
///   9 invitation: uint user id, string code m 10 {"m":10,"r":0} accepted, any other r refused
/// Opcode 3 and m 4 are UIIPServer's; the others are this class's choice (requests odd, the reply
/// the next number), the code naming no other.
/// </summary>
public class IPServerManager : MonoBehaviour
{
    public const byte ID_SERVER_GETLIST = 1;
    public const byte ID_PLAYER_GETID = 3;
    public const byte ID_INVITATION = 9;

    private const int M_SERVER_LIST = 2;
    private const int M_USER_ID = 4;
    private const int M_MAIL = 6;
    private const int M_INVITATION = 10;

    public static IPServerManager Instance;

    private bool startServerList;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        TcpAgentClient.onRecvData -= OnRecvData;
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        // Started a frame after Done, once the finished stage's LoginManager is gone.
        if (startServerList)
        {
            startServerList = false;
            LoginManager.GetInstance().Active(LoginManager.Step.serverList);
        }
    }

    /// <summary>
    /// The step that (re)connects to the login server; Login_ConnectedIPServerSucc or _Fail follows.
    /// </summary>
    public static void onReConnect()
    {
        Listen();
        TcpAgentClient.Instance.Connect(SysEnv.ipServerAddress, SysEnv.ipServerPort, OnConnected, true);
    }

    static void OnConnected(TcpAgentClient.StateConnect sc)
    {
        Fire(sc.client.Connected ? GameEventType.Login_ConnectedIPServerSucc : GameEventType.Login_ConnectedIPServerFail);
    }

    /// <summary>
    /// The step that asks for the user id and token on the selected server.
    /// </summary>
    public static void Send_ID_PLAYER_GETID()
    {
        Send_ID_PLAYER_GETID(SysEnv.selectedSeverID);
    }

    /// <summary>
    /// Asks for the user id and token on server serverID, for the player UILogin signed in.
    /// </summary>
    public static void Send_ID_PLAYER_GETID(uint serverID)
    {
        BitStream body = Begin(ID_PLAYER_GETID);
        body.Write(serverID);
        body.Write(UILogin.m_channel_uuid);
        Send(body);
    }

    /// <summary>
    /// The step that asks for the server list.
    /// </summary>
    public static void Send_ID_SERVER_GETLIST()
    {
        Send(Begin(ID_SERVER_GETLIST));
    }

    /// <summary>
    /// Sends an invitation code on a connection of its own; the answer shows on UIInvitation.
    /// </summary>
    public static void Send_Invitation(string code)
    {
        Listen();
        TcpAgentClient.Instance.Connect(SysEnv.ipServerAddress, SysEnv.ipServerPort, sc =>
        {
            if (sc.client.Connected)
            {
                BitStream body = Begin(ID_INVITATION);
                body.Write(SysEnv.userID);
                body.Write(code);
                Send(body);
            }
        }, true);
    }

    /// <summary>
    /// Picks the server the login is for: the one already selected (or else the player's last one)
    /// while it is in the list, else the first server not in maintenance, else the first. With no
    /// list yet, the player's last server is selected if none is.
    /// </summary>
    public void CheckLoginServer()
    {
        UIIPServer.IPServerData saved = SysEnv.getUserSaveServerInfo();
        if (SysEnv.servers.Count == 0)
        {
            if (SysEnv.selectedSeverID == 0 && saved.id != 0 && saved.ip != null)
            {
                SysEnv.SetSelectedServer(saved);
            }
            return;
        }
        int wanted = SysEnv.selectedSeverID != 0 ? (int)SysEnv.selectedSeverID : saved.id;
        int pick = -1;
        for (int i = 0; i < SysEnv.servers.Count && pick < 0; i++)
        {
            if (SysEnv.servers[i].id == wanted)
            {
                pick = i;
            }
        }
        for (int i = 0; i < SysEnv.servers.Count && pick < 0; i++)
        {
            if (SysEnv.servers[i].st != 4)
            {
                pick = i;
            }
        }
        SysEnv.SetSelectedServer(SysEnv.servers[pick < 0 ? 0 : pick]);
    }

    /// <summary>
    /// The m 4 reply: stores it (ReadUserID) and fires Login_TokenSuccess, or Login_TokenFail when
    /// it carries no token.
    /// </summary>
    public void OnGetUserID(byte[] data)
    {
        Fire(ReadUserID(data) ? GameEventType.Login_TokenSuccess : GameEventType.Login_TokenFail);
    }

    /// <summary>
    /// Stores the user id, server id and token of an m 4 reply, and selects the server it names if
    /// it names one. False for another reply or one without them.
    /// </summary>
    public static bool ReadUserID(byte[] data)
    {
        LitJson.JsonData json = Read(data);
        if (KindOf(json) != M_USER_ID)
        {
            return false;
        }
        if (json.Contains("s") && json["s"].IsObject)
        {
            SysEnv.SetSelectedServer(new UIIPServer.IPServerData(json["s"]));
            SysEnv.showNotice = 0;
        }
        if (!json.Contains("uid") || !json.Contains("sid") || !json.Contains("tk") || string.IsNullOrEmpty(json["tk"].ToString()))
        {
            Debug.LogError("login server: no user id or token in " + json.ToJson());
            return false;
        }
        SysEnv.userID = uint.Parse(json["uid"].ToString());
        SysEnv.serverID = uint.Parse(json["sid"].ToString());
        SysEnv.setToKenStr(json["tk"].ToString());
        return true;
    }

    /// <summary>
    /// The m 2 reply: kept as SysEnv.ipServerJsonData, and its servers as SysEnv.servers.
    /// </summary>
    public void OnGetServerList(byte[] data)
    {
        LitJson.JsonData json = Read(data);
        if (json == null || !json.Contains("s") || !json["s"].IsArray)
        {
            Debug.LogError("login server: no server list");
            return;
        }
        SysEnv.SetIPServerJsonData(json);
        SysEnv.servers.Clear();
        for (int i = 0; i < json["s"].Count; i++)
        {
            SysEnv.servers.Add(new UIIPServer.IPServerData(json["s"][i]));
        }
    }

    /// <summary>
    /// The m 6 reply: the mail server's "host:port".
    /// </summary>
    public void OnGetMail(byte[] data)
    {
        LitJson.JsonData json = Read(data);
        string[] parts = json != null && json.Contains("ip") ? json["ip"].ToString().Split(':') : new string[0];
        if (parts.Length < 2)
        {
            Debug.LogError("login server: no mail server");
            return;
        }
        SysEnv.mailServerAddress = parts[0];
        SysEnv.mailServerPort = int.Parse(parts[1]);
        SysEnv.selectServerData.mailIP = parts[0];
        SysEnv.selectServerData.mailPort = SysEnv.mailServerPort;
    }

    /// <summary>
    /// LoginManager's stage is over: replies are no longer this manager's. After the login stage,
    /// the server list stage starts.
    /// </summary>
    public void Done(bool login)
    {
        TcpAgentClient.onRecvData -= OnRecvData;
        startServerList = login;
    }

    static void Listen()
    {
        TcpAgentClient.onRecvData -= OnRecvData;
        TcpAgentClient.onRecvData += OnRecvData;
    }

    static void OnRecvData(byte[] data)
    {
        LitJson.JsonData json = Read(data);
        switch (KindOf(json))
        {
            case M_SERVER_LIST:
                Fire(GameEventType.Login_GetServerIPList, data);
                break;
            case M_USER_ID:
                Fire(GameEventType.Login_GetUserID, data);
                break;
            case M_MAIL:
                Fire(GameEventType.Login_GetMailServer, data);
                break;
            case M_INVITATION:
                OnInvitation(json);
                break;
            default:
                Debug.LogError("login server: unknown reply " + (json == null ? "(not JSON)" : json.ToJson()));
                break;
        }
    }

    static void OnInvitation(LitJson.JsonData json)
    {
        Common.HideLoading();
        bool accepted = json.Contains("r") && json["r"].ToString() == "0";
        if (UIInvitation.instance != null)
        {
            UIInvitation.instance.lb_tip.text = Common.Localized(accepted ? "激活成功" : "激活码无效");
        }
        Fire(GameEventType.GameSetting_Invitation, accepted);
    }

    /// <summary>
    /// A request body: the opcode and the channel id; the caller writes the rest.
    /// </summary>
    static BitStream Begin(byte opcode)
    {
        BitStream body = BitStreamPool.GetBitStream();
        body.Write(opcode);
        body.Write(Common.IPSERVER_CHANNE_ID);
        return body;
    }

    /// <summary>
    /// Sends body behind its byte count; the body's stream goes back to the pool.
    /// </summary>
    static void Send(BitStream body)
    {
        TcpAgentClient.IPPackage package = new TcpAgentClient.IPPackage();
        package.GetBitStream().Write((int)body.GetNumberOfBytesUsed());
        package.GetBitStream().Write(body);
        TcpAgentClient.Instance.SendMessage(package);
        BitStreamPool.Recall(body);
    }

    static LitJson.JsonData Read(byte[] data)
    {
        try
        {
            return LitJson.JsonMapper.ToObject(System.Text.Encoding.UTF8.GetString(data));
        }
        catch (System.Exception e)
        {
            Debug.LogError("login server: reply unreadable: " + e.Message);
            return null;
        }
    }

    static int KindOf(LitJson.JsonData json)
    {
        int m;
        return json != null && json.Contains("m") && int.TryParse(json["m"].ToString(), out m) ? m : -1;
    }

    static void Fire(GameEventType type, params object[] args)
    {
        Singleton<EventManager>.Instance.FireEvent(type, args);
    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// The game's shared helpers: texts, resources and UI placement, the loading mask, times and
/// formats, the battle's fixed-point conversions and a few device calls.
/// </summary>
public static class Common
{
    public delegate void AsyncABCallback(GameObject go);

    /// <summary>
    /// Why a resource changed (the reason of ResourceChangeRsp) where the change is a battle's own
    /// score, kills or exploits rather than a reward worth a notice.
    /// </summary>
    public enum EExchangeType
    {
        Add_PvpScore = 1,
        Add_Kill = 2,
        Add_Exploit = 3,
    }

    /// <summary>
    /// The channel the login server is asked for: set at start from the system language.
    /// </summary>
    public static uint IPSERVER_CHANNE_ID;

    /// <summary>
    /// The positions and angles of battle messages are fixed-point: hundredths of a unit or degree.
    /// </summary>
    private const float PVP_SCALE = 100f;

    #region Texts

    /// <summary>
    /// The game's texts are written in Chinese (region 6); the file Localization/Localization
    /// (LocalizationJsonData) gives the other regions' texts. A text it lacks stays as written.
    /// </summary>
    public static string Localized(string text)
    {
        if (string.IsNullOrEmpty(text) || SysEnv.region == SysEnv.RegionType.Mainland)
            return text;
        if (localizedRegion != SysEnv.region)
            LoadLocalization(SysEnv.region);
        string result;
        return localized.TryGetValue(text, out result) ? result : text;
    }

    private static int localizedRegion = -1;
    private static readonly Dictionary<string, string> localized = new Dictionary<string, string>();

    private static void LoadLocalization(int region)
    {
        localizedRegion = region;
        localized.Clear();
        TextAsset file = ResManager.Load2("Localization/Localization") as TextAsset;
        if (file == null)
            return;
        LocalizationJsonData data = LitJson.JsonMapper.ToObject<LocalizationJsonData>(file.text);
        foreach (LocalizationData entry in data.language)
        {
            foreach (LocalizationTextData text in entry.datas)
            {
                if (text.regionID == region)
                    localized[entry.key] = text.text;
            }
        }
    }

    public static void Log(string message)
    {
        Debug.Log(message);
    }

    public static void LogWarning(string message)
    {
        Debug.LogWarning(message);
    }

    #endregion

    #region Network

    /// <summary>
    /// Sends msg to its server: battle messages on the battle socket, the others on the main one.
    /// An unreliable message (position sync) may be dropped; funcId names the server function the
    /// gate hands it to, and power_cost is passed on with it. With no socket (a battle's last syncs
    /// after its socket has closed) msg is dropped.
    /// </summary>
    public static void SendNewProto(Message.BaseMessage msg, bool reliable = true, bool power_cost = true, uint funcId = 254)
    {
        SocketManager socket = msg.majorCmd == Message.Battle.MAJOR_CMD ? SocketFactory.battleSocket : SocketFactory.mainSocket;
        if (socket == null)
            return;
        socket.Send(msg, reliable, power_cost, funcId);
    }

    #endregion

    #region Resources and UI placement

    public static UnityEngine.Object LoadResource(string path, object owner = null)
    {
        return ResManager.Load(path, owner);
    }

    /// <summary>
    /// A live copy of the prefab at path, named as the prefab; kept across scenes when asked.
    /// </summary>
    public static GameObject GenerateResource(string path, ObjectState.State state = ObjectState.State.Normal)
    {
        GameObject prefab = ResManager.Load(path, null, state) as GameObject;
        if (prefab == null)
        {
            Debug.LogError(path + " is not a prefab");
            return null;
        }
        GameObject go = Instantiate(prefab);
        if (state == ObjectState.State.DontDestroyOnload)
            UnityEngine.Object.DontDestroyOnLoad(go);
        return go;
    }

    /// <summary>
    /// GenerateResource on a later frame; callback gets the copy.
    /// </summary>
    public static void GenerateResourceAsync(string path, AsyncABCallback callback, ObjectState.State state = ObjectState.State.Normal)
    {
        ResManager.Instance.StartCoroutine(GenerateLater(path, callback, state));
    }

    static IEnumerator GenerateLater(string path, AsyncABCallback callback, ObjectState.State state)
    {
        yield return null;
        GameObject go = GenerateResource(path, state);
        if (callback != null)
            callback(go);
    }

    /// <summary>
    /// A copy of original that keeps its name.
    /// </summary>
    public static T Instantiate<T>(T original) where T : UnityEngine.Object
    {
        T copy = UnityEngine.Object.Instantiate(original);
        copy.name = original.name;
        return copy;
    }

    /// <summary>
    /// Puts child under parent at the parent's origin, unrotated and unscaled, on the parent's
    /// layer.
    /// </summary>
    public static void AddToParent(Transform child, Transform parent)
    {
        child.parent = parent;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
        SetLayer(child, parent.gameObject.layer);
    }

    private static void SetLayer(Transform t, int layer)
    {
        t.gameObject.layer = layer;
        for (int i = 0; i < t.childCount; i++)
            SetLayer(t.GetChild(i), layer);
    }

    public static void AddToUI(GameObject go)
    {
        AddToParent(go.transform, UIManager.Instance.GetUIRoot().transform);
    }

    /// <summary>
    /// Gives grid exactly count active children: copies of template are added when it has fewer,
    /// and the ones past count are hidden; then the grid lays them out.
    /// </summary>
    public static void SmartGrid<T>(T grid, int count, GameObject template) where T : Component
    {
        Transform t = grid.transform;
        while (t.childCount < count)
        {
            GameObject go = UnityEngine.Object.Instantiate(template);
            AddToParent(go.transform, t);
        }
        for (int i = 0; i < t.childCount; i++)
            t.GetChild(i).gameObject.SetActive(i < count);
        UIGrid uiGrid = grid as UIGrid;
        if (uiGrid != null)
            uiGrid.Reposition();
    }

    /// <summary>
    /// Sizes the sprite to its picture.
    /// </summary>
    public static void SnapSpriteSize(UISprite sprite)
    {
        sprite.MakePixelPerfect();
    }

    /// <summary>
    /// The UI position over a point of the battle world (moved by a world offset), through the main
    /// camera to the screen and the UI camera back.
    /// </summary>
    public static Vector3 TransformWorldToUIPos(Vector3 worldPos, Vector3 offset)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(worldPos + offset);
        screen.z = 0;
        Vector3 ui = UIManager.Instance.GetUICamera().GetComponent<Camera>().ScreenToWorldPoint(screen);
        ui.z = 0;
        return ui;
    }

    public static Vector3 LerpUIPos(Vector3 from, Vector3 to, float t)
    {
        return Vector3.Lerp(from, to, t);
    }

    /// <summary>
    /// Keeps one AudioListener, the UI camera's where there is one, and removes the others.
    /// </summary>
    public static void RemoveExtraAudioListener()
    {
        AudioListener[] listeners = UnityEngine.Object.FindObjectsOfType<AudioListener>();
        AudioListener keep = null;
        foreach (AudioListener l in listeners)
        {
            if (l.GetComponent<UICamera>() != null)
            {
                keep = l;
                break;
            }
        }
        if (keep == null && listeners.Length > 0)
            keep = listeners[0];
        foreach (AudioListener l in listeners)
        {
            if (l != keep)
                UnityEngine.Object.Destroy(l);
        }
    }

    /// <summary>
    /// Destroys what the UI root holds that no loader keeps (PreLoaded) and the UI manager does
    /// not show.
    /// </summary>
    public static void DestroyUnUsedUIs()
    {
        Transform root = UIManager.Instance.GetUIRoot().transform;
        List<GameObject> unused = new List<GameObject>();
        for (int i = 0; i < root.childCount; i++)
        {
            GameObject go = root.GetChild(i).gameObject;
            if (go.GetComponents<PreLoaded>().Length == 0 && go.GetComponents<Camera>().Length == 0 && go != UIManager.Instance.currentUI)
                unused.Add(go);
        }
        foreach (GameObject go in unused)
            UnityEngine.Object.Destroy(go);
    }

    #endregion

    #region Loading mask

    /// <summary>
    /// True while the loading mask is up.
    /// </summary>
    public static bool loading;
    private static GameObject loadingMask;
    private static DortaLix.ActionDelay loadingTimeout;

    /// <summary>
    /// The mask for a request's reply, for at most ten seconds like the game's other waits.
    /// </summary>
    public static void ShowLoading()
    {
        ShowLoading(string.Empty, 10);
    }

    public static void ShowLoading(float timeout)
    {
        ShowLoading(string.Empty, timeout);
    }

    /// <summary>
    /// Puts up the mask that blocks the UI while the game waits (UI/Common/Loading) with tip; it
    /// goes away on HideLoading, or after timeout seconds when timeout is positive.
    /// </summary>
    public static void ShowLoading(string tip, float timeout)
    {
        if (loadingMask == null)
        {
            loadingMask = GenerateResource("UI/Common/Loading", ObjectState.State.DontDestroyOnload);
            AddToUI(loadingMask);
        }
        loadingMask.SetActive(true);
        UILabel label = loadingMask.GetComponentInChildren<UILabel>();
        if (label != null)
            label.text = Localized(tip);
        loading = true;
        if (loadingTimeout != null)
            Singleton<DortaLix.Timer>.Instance.Stop(loadingTimeout);
        loadingTimeout = null;
        if (timeout > 0)
        {
            loadingTimeout = new DortaLix.ActionDelay(timeout, HideLoading);
            Singleton<DortaLix.Timer>.Instance.Run(loadingTimeout);
        }
    }

    public static void HideLoading()
    {
        if (loadingTimeout != null)
            Singleton<DortaLix.Timer>.Instance.Stop(loadingTimeout);
        loadingTimeout = null;
        if (loadingMask != null)
            loadingMask.SetActive(false);
        loading = false;
    }

    #endregion

    #region Resources of the player

    /// <summary>
    /// The name of a resource type: 1 gold, 2 coin, 3 global exp, 4 VIP time, 5 parking, 100 tank.
    /// </summary>
    public static string GetResourceName(uint type)
    {
        switch (type)
        {
            case 1: return Localized("金币");
            case 2: return Localized("钻石");
            case 3: return Localized("全局经验");
            case 4: return Localized("VIP时间");
            case 5: return Localized("车位");
            case (uint)Struct.AwardType.TANK: return Localized("坦克");
            default: return type.ToString();
        }
    }

    /// <summary>
    /// A resource amount as shown: VIP time as a duration, a tank by its name, others as the count.
    /// </summary>
    public static string GetResourceValue(uint type, uint value)
    {
        switch (type)
        {
            case (uint)Struct.AwardType.VIP_TIME: return GetVIPTime(value);
            case (uint)Struct.AwardType.TANK: return Table.Tank.Get(value).Name;
            default: return value.ToString();
        }
    }

    public static string GetTankMainPropName(TankMainProp prop)
    {
        switch (prop)
        {
            case TankMainProp.RotateSpeed: return Localized("轮盘转速");
            case TankMainProp.ShootSpeed: return Localized("射速");
            case TankMainProp.AimTime: return Localized("开镜时间");
            case TankMainProp.Accuracy: return Localized("百米精度");
            default: return Localized("炮塔视野");
        }
    }

    #endregion

    #region Times and formats

    private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    /// <summary>
    /// Seconds since 1970-01-01 UTC.
    /// </summary>
    public static int DateTimeToStamp(DateTime time)
    {
        return (int)(time.ToUniversalTime() - epoch).TotalSeconds;
    }

    /// <summary>
    /// The local time of a stamp in seconds since 1970-01-01 UTC.
    /// </summary>
    public static DateTime StampToDateTime(long stamp)
    {
        return epoch.AddSeconds(stamp).ToLocalTime();
    }

    public static DateTime StampToDateTime(string stamp)
    {
        return StampToDateTime(long.Parse(stamp));
    }

    /// <summary>
    /// A span of seconds as days and hours, hours and minutes, or minutes and seconds; nothing left
    /// is 0.
    /// </summary>
    public static string GetVIPTime()
    {
        return GetVIPTime((long)DataWrapper.Player.instance.VIP.vipTime - SysEnv.logicSrvTime);
    }

    public static string GetVIPTime(long seconds)
    {
        if (seconds < 0)
            seconds = 0;
        long days = seconds / 86400;
        long hours = seconds % 86400 / 3600;
        long minutes = seconds % 3600 / 60;
        if (days > 0)
            return string.Format(Localized("{0}天{1}小时"), days, hours);
        if (hours > 0)
            return string.Format(Localized("{0}小时{1}分钟"), hours, minutes);
        return string.Format(Localized("{0}分钟{1}秒"), minutes, seconds % 60);
    }

    /// <summary>
    /// Seconds as mm:ss.
    /// </summary>
    public static string GetFormatedTimeBySeconds(int seconds)
    {
        if (seconds < 0)
            seconds = 0;
        return string.Format("{0:D2}:{1:D2}", seconds / 60, seconds % 60);
    }

    /// <summary>
    /// n in Roman numerals (1 to 3999; other numbers as digits).
    /// </summary>
    public static string GetRomaNum(uint n)
    {
        if (n == 0 || n > 3999)
            return n.ToString();
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
        {
            while (n >= values[i])
            {
                sb.Append(numerals[i]);
                n -= (uint)values[i];
            }
        }
        return sb.ToString();
    }

    /// <summary>
    /// The network clock (RakNet's) in seconds.
    /// </summary>
    public static float GetRaknetTime()
    {
        return RakNet.RakNet.GetTime() / 1000f;
    }

    /// <summary>
    /// The client's network clock in milliseconds, as the battle messages carry it.
    /// </summary>
    public static ulong GetClientTimetamp()
    {
        return RakNet.RakNet.GetTime();
    }

    #endregion

    #region Battle maths

    public static int PVP_ConvertInt(float value)
    {
        return Mathf.RoundToInt(value * PVP_SCALE);
    }

    public static float PVP_ConvertFloat(int value)
    {
        return value / PVP_SCALE;
    }

    /// <summary>
    /// A fixed-point angle of a spawn or a shot, in degrees.
    /// </summary>
    public static float PVP_ConvertFloatForFire(int value)
    {
        return value / PVP_SCALE;
    }

    /// <summary>
    /// An angle in degrees brought into -180..180.
    /// </summary>
    public static float GetAngle(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
            angle -= 360f;
        else if (angle < -180f)
            angle += 360f;
        return angle;
    }

    /// <summary>
    /// Wraps the angle by at most one turn, then clamps it to min..max.
    /// </summary>
    public static float ClampAngle(float angle, float min, float max)
    {
        if (angle < -360f)
            angle += 360f;
        if (angle > 360f)
            angle -= 360f;
        return Mathf.Clamp(angle, min, max);
    }

    /// <summary>
    /// The vertical field of view in degrees in which something frustumHeight tall, distance away,
    /// fills the camera's view.
    /// </summary>
    public static float GetFOV(float frustumHeight, float distance, Camera camera)
    {
        return 2.0f * Mathf.Atan(frustumHeight * 0.5f / distance) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The height of the ground under pos: the active terrain's, or pos's own where there is none.
    /// </summary>
    public static float GetTerrainHeight(Vector3 pos)
    {
        Terrain terrain = Terrain.activeTerrain;
        if (terrain == null)
            return pos.y;
        return terrain.SampleHeight(pos) + terrain.transform.position.y;
    }

    /// <summary>
    /// Whether the collider belongs to the player's own tank (its root is on the PlayerTank layer).
    /// </summary>
    public static bool IsPlayer(Collider other)
    {
        return other.transform.root.gameObject.layer == LayerMask.NameToLayer("PlayerTank");
    }

    #endregion

    #region Scenes and screens

    /// <summary>
    /// Loads the lobby's scene "Main"; its screens are preloaded and the main scenario opens when
    /// they are ready (SystemLoader.OnPreLoadCompleted).
    /// </summary>
    public static void LoadMainScene()
    {
        SyncSceLoader.CreateInstance("Main");
    }

    public static void BackMain()
    {
        SystemLoader.LoadScenerio(EScenario.main);
    }

    public static void JumpUI(EScenario scenario, Parameters p)
    {
        SystemLoader.LoadScenerio(scenario, p);
    }

    /// <summary>
    /// Opens a player's info (the achievement scenario) by user id, name and clan.
    /// </summary>
    public static void ShowCharactorInfoUI(uint uid, string name, int clanID)
    {
        SystemLoader.LoadScenerio(EScenario.achievement, new Parameters(string.Format("uid={0},name={1},clanID={2}", uid, name, clanID)));
    }

    public static bool InBattle()
    {
        return LevelManagerBase.instance != null;
    }

    public static bool IsBattleStarted()
    {
        return LevelManagerBase.GetState() == LevelManagerBase.BattleState.battling;
    }

    public static void closeAllTips()
    {
        UIDamageDescTips.Close();
    }

    /// <summary>
    /// Starts a stage of the login with the login server: the server manager that talks to it,
    /// then the login steps of that stage.
    /// </summary>
    public static void InitIpServerManager(LoginManager.Step step)
    {
        if (IPServerManager.Instance == null)
            new GameObject("IPServerManager").AddComponent<IPServerManager>();
        LoginManager.GetInstance().Active(step);
    }

    public static void DestroyIpServerManager()
    {
        if (IPServerManager.Instance != null)
            UnityEngine.Object.Destroy(IPServerManager.Instance.gameObject);
    }

    #endregion

    #region Device and application

    public static string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

    public static string AppVersion()
    {
        return Application.version;
    }

    public static void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Tells the player the connection is lost (code says where) and quits when they confirm.
    /// </summary>
    public static void NetworkDisConnectBox(string code)
    {
        UIMessageBox.Show(Localized("网络连接已断开") + code, QuitGame, UIMessageBox.BUTTON_SHOW_STYLE.BUTTON_OK);
    }

    /// <summary>
    /// The address to connect to for host: its IPv4 address, or its IPv6 one on a network that
    /// has only IPv6 (isIPv6 says which). A host that does not resolve is returned as it is.
    /// </summary>
    public static string GetIPHost(string host, string port, out bool isIPv6)
    {
        isIPv6 = false;
        IPAddress[] addresses;
        try
        {
            addresses = Dns.GetHostAddresses(host);
        }
        catch (SocketException)
        {
            return host;
        }
        foreach (IPAddress a in addresses)
        {
            if (a.AddressFamily == AddressFamily.InterNetwork)
                return a.ToString();
        }
        foreach (IPAddress a in addresses)
        {
            if (a.AddressFamily == AddressFamily.InterNetworkV6)
            {
                isIPv6 = true;
                return a.ToString();
            }
        }
        return host;
    }

    #endregion

    #region Game Center and the App Store

    // The iOS side of these calls answers SDKManager by message on a later frame. There is no Game
    // Center or App Store on this machine, so sign-in fails and purchases end unpaid.

    public static void AuthenticateGameCenterUser()
    {
        AnswerLater("OnLoginFailed", "Game Center is not available");
    }

    public static void BuyProduct(string id)
    {
        AnswerLater("OnPayFailed", id);
    }

    public static void SendRequestProductData(string orderInfo)
    {
        AnswerLater("OnReceiveResponse", string.Empty);
    }

    private static void AnswerLater(string method, string value)
    {
        if (SDKManager.sdk != null)
            SDKManager.sdk.StartCoroutine(Answer(method, value));
    }

    static IEnumerator Answer(string method, string value)
    {
        yield return null;
        if (SDKManager.sdk != null)
            SDKManager.sdk.SendMessage(method, value);
    }

    #endregion
}

/*
 * Holds client-wide static state and helpers: tuning constants, network endpoints, the selected
 * server, the login token, the language region and the player's battle settings. Persistent values
 * go through GamePlayerPrefs as JSON under the two key constants. SetSelectedServer must run
 * before the gate and mail address fields or getToken reflect a chosen server. The hashing and
 * time helpers convert between the local clock, Unix seconds and server time, and logicSrvTime
 * depends on logicSrvStartTime and logicClientStartTime being set together.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using DortaLix;


public class SysEnv
{
	/// <summary>
	/// Region values are Unity's SystemLanguage numbers; the mainland region is Chinese (6).
	/// </summary>
	public static class RegionType
	{
		public const int Mainland = 6;
	}
	public const string SettingDataKey = "settingDataKeyTo";
	public const string SelectServerInfoKey = "selectServerInfoKeyTo";

	public const float steering_frequency = 0.2f;
	public const float netPos_frequency = 0.08f;
	public const float startMove_dura = 0.4f;
	public const float stopMove_dura = 0.4f;
	public const float changeSpeed_dura = 0.4f;
	public const float sendPackage_frequency = 0.2f;

	public const uint ID_Object_base = 0;
	public const uint ID_Object_Ground = 1;
	public const uint ID_Object_Wood = 2;
	public const uint ID_Object_Stone = 3;
	public const uint ID_Object_House = 4;
	public const uint ID_Object_Ground_Soft = 5;
	public const uint ID_Object_Ground_Hard = 6;
	public const uint ID_Object_Water = 7;
	public const uint ID_Object_Tank = 100;

    /// <summary>
    /// 连接时间数组值
    /// </summary>	

    public static int[] LinkTime = { 0, 10, 25 };
    public static int[] Game_Ping_Q = { 0, 50, 100, 200 };

    /// <summary>
    /// Starts as the device language number; InitLanguage and ChangeRegion later overwrite it with
    /// the saved or chosen value.
    /// </summary>
    public static int region = (int)Application.systemLanguage;

    public static uint logicSrvStartTime = 0;
	public static int logicClientStartTime = 0;
	public static int instanceID = 0;
	/// <summary>
	/// Estimates the server clock by adding the client seconds elapsed since logicClientStartTime
	/// to the server stamp taken at that moment; a server start of 1000 with client stamps of 500
	/// and then 530 gives 1030.
	/// </summary>
	public static uint logicSrvTime
	{
		get
		{
			int t = Common.DateTimeToStamp(DateTime.Now);
			int offset = t - logicClientStartTime;
			return logicSrvStartTime + (uint)offset;
		}
	}
	
	public static string battleServerIP = string.Empty;
	
	public static bool firstBattleGuide = false;
	public static bool battleGuide = false;
	
	//自动索敌
	public static bool AutoTarget_Battle = true;
	
	//距离优先
	public static bool DistanceFirst_Battle = false;
	
	public static float RefreshTargetPriorityTime = 5;
	public static float RefreshTargetListTime = 0.3f;
	public static float TimeIntervalBeforLockTarget = 0.5f;
	public static float AutoTargetInterval = 5f;
	
	//true:检查为企业签名
	public static bool IOSProvision = false;
	public static float Chat_LastSendTime = 0f;
	public static int MAXTIME = 30;
	public static string noticeHttp = string.Empty;
    
    public static BattleMode battleMode = BattleMode.standard;
	
	public static bool manualAim = false;
	
	public static int lobbyLineID = -1;
	
	public static bool dataInited = false;

    #region 模式本地默认数据

    //战场里圆环分段数
    public static int sectionCount = 12;

    //战场里圆环每一段大小
    public static float sectionAngle = 360f / SysEnv.sectionCount;


	/// <summary>
	/// Read-only indexer over SystemConfig strings, so SysEnv.parameters["key"] returns the same
	/// value as GetParam("key").
	/// </summary>
	public class Parameters
	{
		public string this[string key]
		{
			get
			{
				return SystemConfig.Instance.GetStringFromKey(key);
			}
		}		
	}
	

	
	
	public static SysEnv.Parameters parameters = new SysEnv.Parameters();
		
	public enum NETWORK_STATE
	{
		NONE				= 0,
		// 断线状态
		SOCKET_NO_CONNECT	= 1,	
		// 没有收到登录S-C结果返回，但该用户可能已经连上网关了
		LOGIN_NO_CONNECT	= 2,	
		// token一等一个没过期的token都没有，就算是连上IPServer操作也是无效的
		TOKEN_NO_USE		= 3,	
		// 正在登录  
		LOGIN_CONNECTING	= 4,	
	}
	
	public static NETWORK_STATE networkState = NETWORK_STATE.NONE;
   
	// 是否准备好重连   
	public static bool isReLogin = false;	

	public static bool isGameRun = false;

	public static bool isCopyChestBattle = false;
	
	// 是否第一次进入战场，为了放音乐
	public static bool isFristEnterMainHandler = false;
	
	// battle连接RakNetClient后再次向Server发出连接，如果Server端收到就会返回CONN_CODE_CONNECT_CONTOCT_ID_FIRST，只要Server端有反应就表示能连通
	public static uint sendConnectionAttemptCount = 20;
	public static uint timeBetweenSendConnectionAttemptsMS = 1000;
	
	/// <summary>
	/// getToken appends this to the user and server ids before hashing, so both sides must share
	/// this value for tokens to match.
	/// </summary>
	public static string secret_key = "YOUR_SECRET_KEY";
	
	// token
	public static string toKenStr = string.Empty;
	/// <summary>
	/// Holds the pending expiry sequence created by setToKenStr; it is set back to null when the
	/// delay fires.
	/// </summary>
	public static DortaLix.Action toKenAction = null;
	// 是否已使用token
	public static bool isToKenEnterGame = false;
	// token活动的时间
	public static float fTokenActivityTime = 20;	

    #endregion


    #region 用户信息 
    
    public static uint userID;   // 用户id

    public static uint serverID; // 在选中服的id

    public static uint timeMc; 

    /// <summary>
    /// Mirror of the two battle targeting flags, used only for JSON persistence; the live values
    /// are the AutoTarget_Battle and DistanceFirst_Battle statics, which SaveUserSettingData and
    /// GetUserSettingData copy in and out.
    /// </summary>
    public static SettingData PlayerSettingData;   // 记录每个所有点
	
	public struct SettingData
	{
		public bool AutoTarget_Battle;
		public bool DistanceFirst_Battle;
	}
	
	public  static UIIPServer.IPServerData selectServerData;
	public  static int serverState = 0;
	public  static string notice;

	public  static	int showNotice = 0;
	public  static	string showFB = null;
	public  static	string showOperation = null;
	public  static	int times = 0;
	public  static	int remindTime = 0;
	public 	static int rewardgold = 0;

	#endregion

	#region 数据

    public static LitJson.JsonData ipServerJsonData;

    public static LobbyRoom selectLobbyRoom;  //选中的战场

    public static Dictionary<int, LobbyRoom> lobbyRooms = new Dictionary<int, LobbyRoom>();
	
	public static Dictionary<int, WarehouseTankDetailInfo> warehouseTankInfo = new Dictionary<int, WarehouseTankDetailInfo>();
    public static int currentTankID = -1;

    // ==================== 网络参数 start ============================ 
    public static string mailServerAddress = "127.0.0.1";
    public static int mailServerPort = 9998;
    //网关地址
    public static string gateAddress = "127.0.0.1";
    public static int gatePort = 20000;
	
	public static bool canStartTrigeGuide = true;

    /// <summary>
    /// 选中服务器对应的区域ID。
    /// </summary>
    public static uint selectedSeverID = 0;
    /// <summary>
    /// 服务器数据列表
    /// </summary> 
    public static List<UIIPServer.IPServerData> servers = new List<UIIPServer.IPServerData>();

    // ==================== 网络参数 end ============================ 

	#endregion

    public static uint GetLongTime()
    {
        // Subtracts the local UTC offset from the local time since 1970 to give Unix seconds; on a
        // clock at UTC+8 the eight-hour offset is removed, and the result is truncated to uint.
        DateTime start = new DateTime(1970, 1, 1);
        DateTime current = DateTime.Now;

        TimeSpan elapsed = current - start;
        TimeZone zone = TimeZone.CurrentTimeZone;
        TimeSpan offset = zone.GetUtcOffset(current);
        elapsed -= offset;
        return (uint)elapsed.TotalSeconds;

    }
    
    /// <summary>
    /// Returns uppercase hex byte pairs joined by hyphens, such as "0A-1B-...". The string is
    /// turned into bytes with the platform default encoding, so the result depends on that
    /// encoding.
    /// </summary>
    public static string MD5_Hash(string str_md5_in)
	{
		MD5 md5obj = new MD5CryptoServiceProvider();
		byte[] result;
		result = md5obj.ComputeHash(Encoding.Default.GetBytes(str_md5_in));
		string md5_result = BitConverter.ToString(result);
     
		return md5_result;
	}
	
	public static string SHA1_Hash(string str_sha1_in)
	{
		SHA1 sha1obj = new SHA1CryptoServiceProvider();
		byte[] result;
		result = sha1obj.ComputeHash(Encoding.Default.GetBytes(str_sha1_in));
		string sha1_result = BitConverter.ToString(result);
        // Removing the hyphens and lowercasing turns the 20-byte digest into a 40-character
        // lowercase hex string, which is the form getToken returns.
        sha1_result = sha1_result.Replace("-", string.Empty);
	    return sha1_result.ToLowerInvariant();
	}

	//网络时间偏移量(为毫秒)
	public static long networkTimeOffset = 0;
	
    // 已经连接上过战场的网络服务器
    public static bool networked = false;
	public static bool bIsAppleTrial = false;
	
	/// <summary>
	/// 设置战斗模式
	/// </summary>
	/// <param name="mode"></param>
	public static void SetBattleMode(BattleMode mode)
	{
		battleMode = mode;
	}
	
	public static void SetIPServerJsonData(LitJson.JsonData data)
	{
		ipServerJsonData = data;
	}
	
	public static void ChangeRegion(int r)
	{ 
		// Region is assigned before the table reload, the change event and the saved preference,
		// so all of them see the new value.
		region = r;
		
		//语言改变要重加载bin里的语言表
		Table.TableLoad.LoadBinFromResources();
		Singleton<EventManager>.Instance.FireEvent(GameEventType.GameSetting_ChangeRegion);
		GamePlayerPrefs.SetInt("Language", r, true);
	}

	/// <summary>
	/// 最简单初始化语言版本
	/// </summary>
	public static void InitLanguage ()
	{   
		// 根据玩家情况确认默认语言
		int region = GamePlayerPrefs.GetInt("Language", 0);
		// A stored value of 0 means no language was saved yet. Only then is one derived from the
		// device language and persisted, so an earlier saved choice wins over the device setting.
		if (region == 0) {
			switch (Application.systemLanguage) {
				case SystemLanguage.ChineseSimplified:
				case SystemLanguage.Chinese:
					// Simplified and generic Chinese both map to the same region value, and any
					// language not listed falls through to the default branch.
					region = 6;
					break;
				case SystemLanguage.ChineseTraditional:
					region = 41;
					break;
				case SystemLanguage.Japanese:
					region = 22;
					break;
				case SystemLanguage.Arabic:
					region = 1;
					break;
				case SystemLanguage.Russian:
					region = 30;
				break;
				default :
					region = 10;//默认英语
					break;
			}
		
			GamePlayerPrefs.SetInt("Language", region, true);
			GamePlayerPrefs.Save();
		}
		
		SysEnv.region = region;

        // The channel id follows the device language, not the saved region, so a player who
        // switched language keeps the channel chosen by the device.
        switch ( Application.systemLanguage )
        {
            case SystemLanguage.English:
                Common.IPSERVER_CHANNE_ID = 8002;
                break;
            default:
                Common.IPSERVER_CHANNE_ID = 8003;
                break;
        }
	}

	public static void SetSelectedServer(UIIPServer.IPServerData data)
	{
        selectedSeverID = (uint)data.id;
		selectServerData = data;
		// The server ip is expected as "host:port"; for "host:20000" gateAddress becomes "host"
		// and gatePort becomes 20000, and any further colon parts are ignored. Without a colon the
		// previous gate values stay, and a non-numeric port makes int.Parse throw before the mail
		// fields are set.
		string[] parts = selectServerData.ip.Split(':');
        if (parts.Length >= 2)
        {
            gateAddress = parts[0];
            gatePort = int.Parse(parts[1]);

        }
        
        mailServerAddress = selectServerData.mailIP;
        mailServerPort = selectServerData.mailPort;
		serverState = data.st;
		Debug.Log(string.Format("selected server: {0}:{1}, mail: {2}:{3}", gateAddress, gatePort, mailServerAddress, mailServerPort));
	}
	
	public static void SaveUserSettingData()
	{
		// The live flags are copied into the struct first so that the saved JSON matches the
		// current settings.
		PlayerSettingData.AutoTarget_Battle = AutoTarget_Battle;
		PlayerSettingData.DistanceFirst_Battle = DistanceFirst_Battle;
		
		string jsonText = LitJson.JsonMapper.ToJson(PlayerSettingData);
		GamePlayerPrefs.SetString(SettingDataKey, jsonText, true);
	}
	
	public static SettingData GetUserSettingData()
	{
		string settingDataText = GamePlayerPrefs.GetString(SettingDataKey);
		
		// With nothing saved, the struct is filled from the current flags and the statics stay as
		// they are; otherwise the stored JSON overwrites both the struct and the live flags.
		if(settingDataText != string.Empty)
		{
			PlayerSettingData = LitJson.JsonMapper.ToObject<SettingData>(new LitJson.JsonReader(settingDataText));
			AutoTarget_Battle = PlayerSettingData.AutoTarget_Battle;
			DistanceFirst_Battle = PlayerSettingData.DistanceFirst_Battle;
		}else{
			
			PlayerSettingData.AutoTarget_Battle = AutoTarget_Battle;
			PlayerSettingData.DistanceFirst_Battle = DistanceFirst_Battle;
		}
		return PlayerSettingData;
	}

	/// <summary>
	/// 获得参数值
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	public static string GetParam(string key)
	{
		return SystemConfig.Instance.GetStringFromKey(key);
	}
	
	public static LuaInterface.LuaTable GetParamTable(string key)
	{
		return SystemConfig.Instance.GetLuaTableFromKey(key);
	}

	/// <summary>
	/// 在LevelManager的Update中进行攻速强制修正，减小本地和服务器的时间差
	/// </summary>
	public static void SetServerTimestampOffset ( ulong t )
	{
		Util.Log ( "---------收到时间戳----------" );
		// Entry 165 of the battle socket's tester table is read as a send time. With no battle
		// socket or no such entry, the offset keeps its previous value.
		if ( SocketFactory.battleSocket != null && SocketFactory.battleSocket.tester.ContainsKey ( 165 ) )
		{
			float now = SocketFactory.battleSocket.tester[165];
			float off = Common.GetRaknetTime () - now;
			// Half the round trip is taken as one-way latency and scaled by 1000 before it is
			// added to the server stamp; a difference of 0.2 gives 0.1 and adds 100 to t. The
			// stored offset is the local RakNet time minus that estimate.
			off /= 2.0f;
			ulong offt = t + (ulong)( off * 1000f );
			networkTimeOffset = (long) ( RakNet.RakNet.GetTime () - offt );
		}
	}

    /// <summary>
    /// 保存玩家最近的一次登录服务器记录
    /// </summary>
    public static void SaveUserServerInfo()
    {
		// Nothing is saved while the selected server has an empty name; the current channel id is
		// stamped into the record so it is stored with the server it was used with.
		if(selectServerData.name != string.Empty) {
			selectServerData.ipServer_channe_id = Common.IPSERVER_CHANNE_ID;
            string jsonText = LitJson.JsonMapper.ToJson ( selectServerData );
            GamePlayerPrefs.SetString ( SelectServerInfoKey, jsonText , true);
        }
    }

    public static UIIPServer.IPServerData getUserSaveServerInfo()
    {
		UIIPServer.IPServerData t_save_serverinfo;
		// When nothing was saved, a default-constructed record is returned, so callers get an
		// object rather than null and must check its fields.
		t_save_serverinfo = new UIIPServer.IPServerData(); 
        string re_selectserverinfo_text = GamePlayerPrefs.GetString(SelectServerInfoKey);
        if (!string.IsNullOrEmpty(re_selectserverinfo_text))
        {
			t_save_serverinfo = LitJson.JsonMapper.ToObject<UIIPServer.IPServerData>(new LitJson.JsonReader(re_selectserverinfo_text));
        }
		return t_save_serverinfo;
    }

    //设置toKen
    public static void setToKenStr(string str)
    {
        toKenStr = str;
		// After a delay of fTokenActivityTime the token becomes the literal string "null", not a
		// null reference, so expiry checks must compare against that text. The sequence runs only
		// once it is handed to the Timer below.
		toKenAction = new ActionSequence( new ActionDelay( fTokenActivityTime, () => {
			toKenStr = "null";
			toKenAction = null;
		} ) ) ;
		
		Singleton<Timer>.Instance.Run( toKenAction ) ;		
    }

    public static string getToken()
    {
        // The empty strings add nothing, so the hashed text is the user id, server id and secret
        // key run together; user 12 on server 3 hashes "123" followed by the key.
        string md5 = SysEnv.userID.ToString() + string.Empty + selectServerData.id + string.Empty + SysEnv.secret_key;

        return SHA1_Hash( md5 );
    }
	
	public static string ipServerAddress
	{
		get
		{
            string ipServer = string.Empty;

            ipServer = "ipserver.example";

            Debug.Log("ipserver = " + ipServer);

            return ipServer;
		}
	}
	
	public static int ipServerPort
	{
		get
		{
			return 10002;
		}
	}
	
	public static string svrMessage
	{ get; set;}
	
	
	public static long GetStartTime()
	{
		
		System.DateTime currentTime = new System.DateTime(1970, 1, 1);
		
		// Ticks are 100 nanoseconds, so dividing the tick difference from 1970 by 10000 gives
		// milliseconds since the Unix epoch in UTC.
		long currentMillis = ( System.DateTime.UtcNow.Ticks - currentTime.Ticks ) / 10000;
		
		return currentMillis;
	}
}//end class

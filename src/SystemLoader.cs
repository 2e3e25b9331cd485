/*
 * Boots the client and switches between screens. Awake keeps a single persistent SystemLoader,
 * creates or reuses the UI root, picks a preload mode from device memory, registers one ILoader
 * per EScenario and shows the login UI; Update then drives the Timer and EventManager every frame.
 * LoadScenerio closes the previous loader, then resets and loads the new one. It keeps a history
 * log holding each scenario at most once for back navigation, while currentScenario advances only
 * when LoadScenarioFinish is called. PreLoadUI loads the core UI prefabs asynchronously; once all
 * have arrived, the start and login screens are removed and the main scenario opens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using RakNet;
using DortaLix;


/// <summary>
/// One history entry: a scenario and the parameters it was opened with, which LoadPrevScenerio
/// replays.
/// </summary>
public class SceneLog
{
	public EScenario name;
	public Parameters p;
	
	public SceneLog(EScenario name, Parameters p)
	{
		this.name = name;
		this.p = p;
	}

}

public class SystemLoader : MonoBehaviour 
{
	public class LoaderInfo
	{
		public ILoader loader;
		
		public LoaderInfo(ILoader loader)
		{
			this.loader = loader;
		}
	}

	public bool loginTest;
	public bool newAccount;

    public bool useMouse;
	
	public bool standardRotate = true;
	
	public float tweenDuration = 0.24f;
	
	public AudioSource menuMusic;

	protected enum PreLoadMode
	{
		full,
		mini,
		mid,
	}
	/// <summary>
	/// Awake overwrites this from system memory. Every branch of PreLoadUI queues the same two
	/// prefabs, so the mode does not change what loads.
	/// </summary>
	protected static PreLoadMode preloadMode = PreLoadMode.mini;
	
	public static List<SceneLog> scenarioLog = new List<SceneLog>();

	public static EScenario prevScenario;
	public static EScenario currentScenario;

    public static Dictionary<EScenario, LoaderInfo> scenerios = new Dictionary<EScenario, LoaderInfo>();

    public static UIRoot uiRoot;
	public static UICamera uiCamera;
	public static int uiCameraLayer;
	
	public static void AddScenerio(EScenario name, ILoader loader)
	{
		// Dictionary.Add throws if a scenario is registered twice, which is why InitScenerios runs
		// only once, behind the loaded flag.
		loader.SetScenario(name);
		scenerios.Add(name, new LoaderInfo(loader));
	}
	
	public static void LoadScenerio(EScenario name)
	{
		LoadScenerio(name, null);
	}

    public static void LoadScenarioFinish()
    {
		// Completes the hand-off begun in LoadScenerio. Until this runs, currentScenario still
		// names the old scenario, so a second request for the new one takes the full load path
		// instead of ReLoad.
		currentScenario =targetScenario;
    }

    public static EScenario targetScenario;



    public static void LoadScenerio(EScenario name, Parameters p)
    {
        // A request for the scenario that is already current only reloads it with the new
        // parameters and leaves the log untouched; a name that was never registered is ignored.
        if (currentScenario == name)
        {
            scenerios[name].loader.ReLoad(p);
            return;
        }
        if (scenerios.ContainsKey(name))
        {
			int deleteIndex = -1;

			//将日志中重复的场景删除并将删除掉的场景放在日志末尾，方便返回功能
			for(int i =0; i < scenarioLog.Count; i++ )
			{
				// Moving an existing entry to the end keeps one entry per scenario; with the log
				// [main, shop, task], opening shop gives [main, task, shop].
				if(scenarioLog[i].name == name)
				{
					deleteIndex = i;
					break;
				}
			}
			if (deleteIndex != -1) {
				scenarioLog.RemoveAt(deleteIndex);
			}
			scenarioLog.Add(new SceneLog(name, p));

            prevScenario = currentScenario;
			targetScenario = name;//已经移到 SystemLoad.LoadScenarioFinish


			Util.Log("prevSce = "+prevScenario);
			// No loader is closed when leaving the none scenario, as on the first load; otherwise
			// prevScenario must be registered or the indexer throws.
			if(prevScenario != EScenario.none)
				scenerios[prevScenario].loader.OnClose();
			scenerios[name].loader.Reset();

            //begin： 统计模块
            SDKManager.LogEvent("scene_" + name);
            //end

            scenerios[name].loader.LoadResources(p);
        }
    }

    #region 日志管理

	

    public static EScenario GetCurrentScenerio()
    {
		// Reads the top of the history log, which can differ from the currentScenario field while
		// a load is pending.
		if( scenarioLog.Count >0)
        	return scenarioLog[scenarioLog.Count -1].name;
		else
			return EScenario.none ;
    }

    public static void LoadPrevScenerio()
    {
        SceneLog log = GetPrevSceneLog();

        if (log != null)
        {
            // Closes the loader for currentScenario and reopens the earlier entry with its stored
            // parameters. Unlike LoadScenerio, it fires no analytics event and relies on
            // LoadScenarioFinish to update currentScenario.
            scenerios[currentScenario].loader.OnClose();
            scenerios[log.name].loader.Reset();
            scenerios[log.name].loader.LoadResources(log.p);
        }
    }

    public static SceneLog GetPrevSceneLog()
    {
        SceneLog log = null;

        // Needs at least two entries. With [main, shop, task] it returns shop, leaves [main, shop]
        // and sets both targetScenario and prevScenario to shop. With [main, shop] it returns
        // main, leaves [main] and sets prevScenario to none. With fewer entries it returns null
        // and changes nothing.
        if (scenarioLog.Count > 1)
        {
            log = scenarioLog[scenarioLog.Count - 2];
            scenarioLog.RemoveRange(scenarioLog.Count - 1, 1);
			targetScenario = log.name;
			if(scenarioLog.Count > 1 )  prevScenario = scenarioLog[scenarioLog.Count -1].name ;
			else prevScenario = EScenario.none;
        }

        return log;
    }

    public static void Clear()
    {
        // Resets only the history and prevScenario; currentScenario and targetScenario keep their
        // values.
        scenarioLog.Clear();
		prevScenario = EScenario.none;
    }

    #endregion

	public static void Test(string name)
	{
		// TimeSpan.FromTicks of DateTime.Now gives seconds since year one, which serves only as a
		// timing marker in the log.
		Debug.Log(string.Format("{0},{1}", name, System.TimeSpan.FromTicks(System.DateTime.Now.Ticks).TotalSeconds));
	}
	public void InitScenerios()
	{
		AddScenerio(EScenario.tankUpgrade,new Loader_tank_upgrade());
		AddScenerio(EScenario.tankShowRoom, new Loader_TankShowRoom());
		AddScenerio(EScenario.main, new Loader_main());
		AddScenerio(EScenario.rank, new Loader_rank());
		AddScenerio(EScenario.pvp_room, new Loader_pvproom());
		AddScenerio(EScenario.playerbag, new Loader_playerbag());
		AddScenerio(EScenario.task, new Loader_task());
		AddScenerio(EScenario.taskDetail, new Loader_taskDetail());
		AddScenerio(EScenario.boxInfoOpen, new Loader_boxInfoOpen());
		AddScenerio(EScenario.boxDetail, new Loader_boxDetail());
		AddScenerio(EScenario.boxGetReward, new Loader_boxGetReward());
		AddScenerio(EScenario.battleHistroy, new Loader_battleHistroy());
		AddScenerio(EScenario.shop, new Loader_shop());
		AddScenerio(EScenario.common, new Loader_common());
		AddScenerio(EScenario.tankResearch, new Loader_research());
		AddScenerio(EScenario.tankCoating, new Loader_tank_coating());
		AddScenerio(EScenario.tankDecoration, new Loader_decoration());
		AddScenerio(EScenario.battleResult, new Loader_battleResult());
        AddScenerio(EScenario.matching, new Loader_Matching());
        AddScenerio(EScenario.chat, new Loader_Chat());
        AddScenerio(EScenario.achievement, new Loader_achievement());
        AddScenerio(EScenario.player_change_res, new Loader_change_res());
        AddScenerio(EScenario.battle_item_setting, new Loader_battleItem());
		AddScenerio(EScenario.battleMode, new Loader_battleMode());
		AddScenerio(EScenario.buyParking, new Loader_buyParking());
		AddScenerio(EScenario.tankSell, new Loader_tankSell());
		AddScenerio(EScenario.mail, new Loader_Mail());
		AddScenerio(EScenario.crewProficiency, new Laoder_CrewProficiency());
		AddScenerio(EScenario.crewSkill, new Loader_CrewSkills());
		AddScenerio(EScenario.crewSkillSpeedup, new Loader_CrewSkillSpeedup());
		AddScenerio(EScenario.activitySevenDay, new Loader_ActivitySevenDay());
		AddScenerio(EScenario.activityMain, new Loader_ActivityMain());
		AddScenerio(EScenario.tankEquipSettings, new Loader_tankEquipSettings());
		AddScenerio(EScenario.clans, new Loader_clans());
		AddScenerio(EScenario.clansDetail, new Loader_clansDetail());
		AddScenerio(EScenario.clansSettings, new Loader_clansSettings());
		AddScenerio(EScenario.setting, new Loader_settings());
	}
	
	private bool loaded = false;
	
	private static int current = 0;
	private static int total = 0;
	private static List<string> loadList = new List<string>();



	public static System.Collections.IEnumerator OnLogin()
	{
		Test("OnLogin ");
		// Waits one frame before loading the main scene.
		yield return null;
		Common.LoadMainScene();
	}

    #region PreLoads
    public static void PreLoadUI()
    {
        Test("PreLoadUI ");
        // The counters and the list are reset first because OnPreLoadCompleted compares current
        // with total. total is fixed before any load starts, so an early callback cannot end the
        // count too soon.
        current = 0;
        total = 0;
        loadList.Clear();

        switch (preloadMode)
        {
            case PreLoadMode.full:
                loadList.Add("UI/UIPlayerBasicProp");
                loadList.Add("UI/Main/UIMain");
                break;
            case PreLoadMode.mid:
                loadList.Add("UI/UIPlayerBasicProp");
                loadList.Add("UI/Main/UIMain");
                break;
            case PreLoadMode.mini:
                loadList.Add("UI/UIPlayerBasicProp");
                loadList.Add("UI/Main/UIMain");
                break;
            default:
                break;
        }
        total = loadList.Count;

        for (int i = 0; i < loadList.Count; i++)
        {			
			string path = loadList[i];			
			// Each loaded prefab is registered with LoaderManager, passed to Common.AddToUI and
			// deactivated, then counted toward completion.
			Common.GenerateResourceAsync(path, (GameObject go)=>{
				Singleton<LoaderManager>.Instance.Add(path, go);
				Common.AddToUI(go);
                go.SetActive(false);                

				OnPreLoadCompleted();
			}, ObjectState.State.Normal);
		}
        // Lua start-up is queued on the LazyLoader rather than run here.
        LazyLoader.GetInstance().AddLoad(() => { LuaClient.Instance.Init();}, 0);
    }
    #endregion

    public static void OnPreLoadCompleted()
	{
		current++;
		// Progress is current over total, so the first of two prefabs reports 0.5. The completion
		// branch runs once, when the last callback makes current equal total.
		UILoading.Instance.SetProgress((1.0f * current) / total);
		if(current == total)
		{						
			List<GameObject> keepList = ALoader.GetKeepList();
			for (int i = 0; i < keepList.Count; i++)
            {
                // Every transform under each kept object gets a PreLoaded component, including the
                // object's own root.
                Transform[] ts = keepList[i].GetComponentsInChildren<Transform>();                
                foreach (Transform t in ts)
                {
                    t.gameObject.AddComponent<PreLoaded>();
                }                    
            }

			UIStart s = GameObject.FindObjectOfType<UIStart>();
			if( s != null)
				GameObject.Destroy(s.gameObject);
			
			UILogin l = GameObject.FindObjectOfType<UILogin>();
			if( l != null)
				GameObject.Destroy(l.gameObject);
			
			// The start and login screens are destroyed before the main scenario opens.
			LoadScenerio(EScenario.main);
		}
	}
	
	public void Update()
	{
		Singleton<Timer>.Instance.Update();
        Singleton<EventManager>.Instance.Update();
		// GetKey is true on every frame a key is held, and exit is requested only while no battle
		// is running.
		if(Input.GetKey(KeyCode.Escape) || Input.GetKey(KeyCode.Home) || Input.GetKey(KeyCode.Menu))
		{
			if(LevelManagerBase.GetState() == LevelManagerBase.BattleState.none)
			{
				SDKManager.Exit();
			}
		}
	}
	

	
	public void Awake()
	{
		Debug.Log("Awake start "+Time.time);

        //设置背景音乐
        if (menuMusic != null)
        { 
            menuMusic.Play(); 
        }

        // 移动端存在卡顿事件，因为电脑上使用鼠标点击，所以禁用掉鼠标的功能
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
        {
            useMouse = false;
        }

        BitStreamPool.Init();
		// A second SystemLoader hides the kept objects, shows login and destroys itself before any
		// other setup, so only the first instance registers loaders and events; BitStreamPool.Init
		// above still runs for it.
		if(instance != null)
		{
			HidePreLoad();
			PushUILogin();
			DestroyImmediate(gameObject);
			return;
		}
		// instance must be set before CreateUIRoot, which parents the UI root under
		// instance.transform.
		instance = this;
		BattleSettings.LoadFromConfig();

		gameObject.AddComponent<RedPointManager>();
		
		CreateUIRoot();
		
		DontDestroyOnLoad(gameObject);
		
		// systemMemorySize is in megabytes: up to 512 selects mini, up to 1024 selects mid, and
		// anything larger selects full.
		if(SystemInfo.systemMemorySize <= 512)
		{
			preloadMode = PreLoadMode.mini;
		}else if(SystemInfo.systemMemorySize <= 1024)
		{
			preloadMode = PreLoadMode.mid;
		}else{
			preloadMode = PreLoadMode.full;
		}		
		
		if(!loaded)
		{
			InitScenerios();
			loaded = true;
		}
		
		Init();
		
		Common.RemoveExtraAudioListener();

        if (audioController == null)
        {
            CreateAudioController();
        }
        
        PushUILogin();
		
		Debug.Log("Awake end "+Time.time);

        Singleton<EventManager>.Instance.Reg(GameEventType.ResourceChange, OnEvent);
        
    }

    private void OnEvent(GameEventType e, object[] args)
    {
        switch (e)
        {
            case GameEventType.ResourceChange:
                if (LevelManagerBase.instance == null) //战斗场景中只调试战斗飘字提示，不做额外提示
                {
                    // ResourceChange arguments are read as [0] resource id (uint), [1] amount
                    // (int) and [2] exchange type (int); boxed values of any other type make these
                    // casts throw.
                    int type = (int)args[2];
                    // PvP score, kill and exploit changes return early without any message.
                    switch ((Common.EExchangeType)type)
                    {
                        case Common.EExchangeType.Add_PvpScore:
						case Common.EExchangeType.Add_Kill:
                        case Common.EExchangeType.Add_Exploit:
                            return;
                    }
                    int val = (int)args[1];
                    
					// Only gains are announced; zero or negative changes show nothing.
					if ( val > 0 )
					{
						string name = Common.GetResourceName((uint)args[0]);//资源名称
                        string num = Common.GetResourceValue((uint)args[0], (uint)val);//资源个数
						string msg = string.Format("{0}: {1} x{2}", Common.Localized("恭喜获得"), name, num);//恭喜获得x个某资源

                        UIMessageBox.Notify(msg, 1.5f);
                    }
                    
                }
                break;
            default:
                break;
        }
    }
	
	void PushUILogin()
	{
		UIManager.Instance.PushUI("UI/Login/UILogin");
	}

	public void ClearActivityTexCache()
	{
		// Deletes the huodong folder under persistentDataPath together with everything in it, and
		// skips the delete when the folder is missing.
		string cachePath = Application.persistentDataPath + "/huodong";
		if (Directory.Exists(cachePath))
		{
			Directory.Delete(cachePath, true);
		}
	}
	
	#region UIRoot
	public static void UICamUseSolid(bool b)
	{
		// uiCamera is set by CreateUIRoot, so calling this earlier throws. Solid mode clears to
		// black, while depth-only keeps whatever other cameras drew beneath the UI.
		Camera cam = uiCamera.GetComponent<Camera>();
		if(b)
		{
			cam.clearFlags = CameraClearFlags.SolidColor;
			cam.backgroundColor = Color.black;
		}else{
			cam.clearFlags = CameraClearFlags.Depth;
		}
	}
	
	public static void CreateUIRoot()
	{
		GameObject goUIRoot = null;
		
		// 防止执行loader两次
		UIRoot r = GameObject.FindObjectOfType<UIRoot>();
		if (r == null)
		{
			goUIRoot = Common.GenerateResource ( "UI/UI Root",ObjectState.State.DontDestroyOnload );
		}	
		else
		{
			goUIRoot = r.gameObject;
		}
		goUIRoot.transform.parent = instance.transform;

		// AddMissingComponent avoids a second PreLoaded marker when the root is reused; the root
		// and the UI camera both get a marker with always set.
		PreLoaded p = NGUITools.AddMissingComponent<PreLoaded>(goUIRoot);		
		p.always = true;

		uiRoot = goUIRoot.GetComponent<UIRoot>();
		uiCamera = goUIRoot.GetComponentInChildren<UICamera>();
		uiCameraLayer = uiCamera.eventReceiverMask;
		
		p = uiCamera.gameObject.AddComponent<PreLoaded>();
		UICamUseSolid(true);
		p.always = true;
		
	}
    #endregion

    public static void EnableMainAudioListener(bool b)
    {
    }

    public static void HidePreLoad()
    {
        // Tolerates a null list and null entries, and deactivates every remaining kept object.
        List<GameObject> keepList = ALoader.GetKeepList();
        if (keepList != null)
        {
            for (int i = 0; i < keepList.Count; i++)
            {
                if (keepList[i] != null)
                    keepList[i].SetActive(false);
            }
        }
    }

	protected void CreateAudioController()
	{
		Debug.Log ("CreateAudioController");
        // Any existing controller is destroyed before a new one is made. The new one is parented
        // under this loader so that it persists across scene loads along with it.
        if (audioController != null)
        {
            DestroyImmediate(audioController);
        }
		audioController = Common.GenerateResource("Audio/AudioController", ObjectState.State.DontDestroyOnload);
		audioController.transform.parent = gameObject.transform;
	}
	
	private GameObject audioController;

	public void StopBGM()
	{
		if( menuMusic != null)
		{
			menuMusic.Stop();
		}
	}
	public void PlayBGM()
	{
		if( menuMusic != null)
		{
			menuMusic.Play();
		}
	}
	
	private static SystemLoader instance;
	public static SystemLoader GetInstance()
	{
		return instance;
	}
	public static SystemLoader Instance
	{
		get
		{
			// AddComponent runs Awake at once. Since instance is still null at that point, Awake
			// does the full setup and assigns instance before this property stores the same
			// component.
			if(instance == null)
			{
				GameObject g = new GameObject("SystemLoader");
				instance = g.AddComponent<SystemLoader>();
			}
			return instance;
		}
	}
	
	public void OnDestroy()
	{
        print("system loader ondestroy");
		// Both the main and battle sockets are torn down when the loader is destroyed.
		if(SocketFactory.mainSocket != null)
		{
			SocketFactory.DeleteMainSocket();
		}
		if(SocketFactory.battleSocket != null)
		{
			SocketFactory.DeleteBattleSocket();
		}
	}
	
	public static void Init()
	{
    }
	
	public static void ConnectMainSocket()
	{
		// Any existing main socket is deleted first, so a reconnect uses the gate address and port
		// currently held in SysEnv, which SetSelectedServer fills.
		if(SocketFactory.mainSocket != null)
		{
			SocketFactory.DeleteMainSocket();
		}		
		if(SocketFactory.mainSocket == null)
		{
            SocketFactory.CreateMainSocket(SysEnv.gateAddress, SysEnv.gatePort);
		}
	}

	public void OnSpeakResult(string content)
	{
		Debug.LogError("Result:" + content);
		Common.HideLoading ();
	}

	public void OnSpeakVolumeChange(string v)
	{
		// int.Parse throws if the reported volume is not an integer string.
		int volume = int.Parse(v);
		Debug.Log("voice "+volume);
	}

	public static void QueryUpdate()
	{
	}

	public static string GetDeviceTocken()
	{
		// Always returns an empty string.
		string devicetocken = string.Empty;

		return devicetocken;
	}
	
	public void IOSReviewCallback(string str)
	{
		// The reviewed flag is saved whatever the string holds; only non-empty text is posted to
		// NetLog.
		GamePlayerPrefs.SetInt("reviewed", 1, true);
		
		if(str != string.Empty)
		{
			NetLog.GetInstance().PostLog(str, EModule.none);
		}
	}
}

/*
 * Drives the battle loading screen and the steps that build a battle scene before play starts. The
 * Instance getter creates the screen from a prefab and keeps it across scene loads. Awake resets
 * the shared static state to none, and Start waits two frames before moving to loadScene. SetState
 * runs each step on entering it: loadScene loads the level, and its callback moves on to
 * loadPlayers, whose CreatePlayers coroutine ends by setting initScene; alldone reports completion
 * to the server. Meanwhile BindPlayers fills two team grids, server load-state replies mark rows
 * as loaded, and Update moves the progress bar while players spawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Message;
using Struct;
using UnityEngine;
using Table;
public class BattleLoading : MonoBehaviour
{
	public enum State
	{
		none,
		loadScene,
		loadPlayers,
		initScene,
		alldone
	}
	public UITexture mapIcon;
	public UILabel mapName;
	public UILabel modeName;
	public UILabel win;
	public UILabel tips;
	public UIGrid team1;
	public UIGrid team2;
	public UISprite loadingSprite;
	protected static BattleLoading instance = null;
	/// <summary>
	/// Starts as loadScene, so Awake must reset it to none; otherwise the later SetState(loadScene)
	/// would match it and be ignored.
	/// </summary>
	protected static BattleLoading.State state = BattleLoading.State.loadScene;
	/// <summary>
	/// Count of players spawned so far by CreatePlayers; UpdateState turns it into progress.
	/// </summary>
	public static int playerLoaded;
	/// <summary>
	/// Maps a player's userid to the row showing them, so OnBattleLoadState can find the row.
	/// </summary>
	protected Dictionary<int, UIBattleLoadingItem> loadingItems = new Dictionary<int, UIBattleLoadingItem>();
	protected List<BattleRoomPlayerInfo> list1 = new List<BattleRoomPlayerInfo>();
	protected List<BattleRoomPlayerInfo> list2 = new List<BattleRoomPlayerInfo>();
    protected static GameObject ui;
    protected static string sceName;
    /// <summary>
    /// Kept after the first loadScene so the scene-load callback reuses one delegate, which moves
    /// to loadPlayers.
    /// </summary>
    private static ResManager.loadFinishCallback buz;
	public static void _Destroy()
	{
		if (instance != null)
		{
			UnityEngine.Object.DestroyImmediate(instance.gameObject);
		}
	}
	/// <summary>
	/// Setting the current state again does nothing, so each step's work runs once per entry.
	/// </summary>
	public static void SetState(BattleLoading.State s)
	{
		if (BattleLoading.state != s)
		{
			BattleLoading.state = s;
			switch (BattleLoading.state)
			{
			case BattleLoading.State.loadScene:
				if (buz == null)
				{
					buz = delegate
					{
                        SetState(BattleLoading.State.loadPlayers);
					};
				}
                ResManager.SetLoadSceneCallback(buz);
                ResManager.LoadLevel(sceName);
				UnityEngine.Debug.Log("load scene");
				break;
			case BattleLoading.State.loadPlayers:
				instance.StartCoroutine(BattleLoading.CreatePlayers());
				UnityEngine.Debug.Log("loading players");
				break;
			case BattleLoading.State.initScene:
			{
				GameObject gameObject = new GameObject("LevelManager");
				if (SysEnv.firstBattleGuide)
				{
					gameObject.AddComponent<LevelManager_Guide>();
				}
				else
				{
					gameObject.AddComponent<LevelManagerBase>();
				}
				gameObject.AddComponent<PlayerViewManagement>();
				LevelManagerBase.InitTerrainBounds();
				UnityEngine.Debug.Log("initScene");
				break;
			}
			case BattleLoading.State.alldone:
			{
				UnityEngine.Debug.Log("alldone");
				// Animators with no controller are destroyed once everything is built.
				Animator[] array = UnityEngine.Object.FindObjectsOfType<Animator>();
				for (int i = 0; i < array.Length; i++)
				{
					Animator animator = array[i];
					if ((animator.runtimeAnimatorController) == null)
					{
						UnityEngine.Object.Destroy(animator);
					}
				}
				BattleLoading.SendLoadCompeletReq((int)SysEnv.userID);
				// Only when the server's battle state is 2 does play start at once and the loading
				// screen go away.
				if (BattleServerInfoHandle.battleInfos.state == 2)
				{
					LevelManagerBase.instance.OnBattleEvent(GameEventType.BattleStart, null);
					BattleLoading._Destroy();
				}
				break;
			}
			}
		}
	}
	private static void SendLoadCompeletReq(int uid)
	{
		BattleOnLoadCompleteReq battleOnLoadCompleteReq = new BattleOnLoadCompleteReq();
		battleOnLoadCompleteReq.instanceID = (int)BattleServerInfoHandle.instanceID;
		battleOnLoadCompleteReq.uid = uid;
		Common.SendNewProto(battleOnLoadCompleteReq, true, false, 254u);
		UnityEngine.Debug.Log("发送加载完成");
	}
	/// <summary>
	/// Spawns one tank per server player info, 0.2 seconds apart, counting each in playerLoaded so
	/// the bar can advance. AI tanks report their own load completion with their player ID. Tanks
	/// listed in aiThrustInfos are then marked delegated, and each player with a nonzero
	/// destroyerUID adds one to that destroyer's killNum. Single-frame yields split the work before
	/// initScene is set.
	/// </summary>
	public static IEnumerator CreatePlayers()
	{
		yield return null;
		BattleLoading.playerLoaded = 0;
		List<BattleRoomPlayerInfo> players = BattleServerInfoHandle.battleInfos.otherPlayerInfos;
		BattlePlayerManager.Reset();
		List<TankBase> tanks = new List<TankBase>();
		for (int i = 0; i < players.Count; i++)
		{
			TankBase tankBase = BattlePlayerManager.CreatePlayer(players[i]);
			tanks.Add(tankBase);
			if (tankBase is TankAIOnline)
			{
				BattleLoading.SendLoadCompeletReq((int)tankBase.GetPlayerID());
			}
			yield return new WaitForSeconds(0.2f);
			BattleLoading.playerLoaded++;
		}
		if (BattleServerInfoHandle.aiThrustInfos != null)
		{
			for (int i = 0; i < BattleServerInfoHandle.aiThrustInfos.info.Count; i++)
			{
				int num = BattleServerInfoHandle.aiThrustInfos.info[i];
				for (int j = 0; j < tanks.Count; j++)
				{
					TankBase tankBase = tanks[j];
					if (num == (long)tankBase.id)
					{
						TankAIOnline tankAIOnline = tankBase as TankAIOnline;
						tankAIOnline.delegated = true;
						break;
					}
				}
			}
		}
		yield return null;
		for (int i = 0; i < players.Count; i++)
		{
			BattleRoomPlayerInfo battleRoomPlayerInfo = players[i];
			if (battleRoomPlayerInfo.destroyerUID != 0)
			{
				BattlePlayerManager.GetPlayer((uint)battleRoomPlayerInfo.destroyerUID).killNum++;
			}
		}
		yield return null;
		BattleLoading.SetState(BattleLoading.State.initScene);
		yield break;
	}
	public static void SetLoad(string name)
	{
		sceName = name;
	}
	/// <summary>
	/// Builds the screen on first use: it hides the common loading view, creates the prefab outside
	/// scene unloading, disables the main camera and puts LevelManagerBase into its loading state.
	/// </summary>
	public static BattleLoading Instance
	{
		get
		{
			if (instance == null)
			{
				Common.HideLoading();
				BattleLoading.ui = Common.GenerateResource("UI/Pvp/BattleLoading", ObjectState.State.DontDestroyOnload);
                UnityEngine.Object.DontDestroyOnLoad(ui);
                instance = BattleLoading.ui.GetComponent<BattleLoading>();
                Common.AddToUI(ui);
                ALoader.ClearKeepLoaded(ui);
                if (Camera.main != null)
                {
                    Camera.main.enabled = false;
                }
				LevelManagerBase.SetState(LevelManagerBase.BattleState.loading);
				return BattleLoading.instance;
			}
			return BattleLoading.instance;
		}
	}
	public void BindBattle(Table.Battlefield data)
	{
		this.mapName.text = data.Name;
		this.mapIcon.mainTexture = (ResManager.Load("LoadingBG/" + Table.Map.Get(data.MapID).Scenes, this, ObjectState.State.Normal) as Texture);
	}
	/// <summary>
	/// Splits players by group, 0 into list1 and 1 into list2. The local player's group decides
	/// which list goes to team1, so their own side always fills the first grid; if they are not
	/// found, group 0 is used.
	/// </summary>
	public void BindPlayers(List<BattleRoomPlayerInfo> list)
	{
		int num = 0;
		for (int i = 0; i < list.Count; i++)
		{
			BattleRoomPlayerInfo battleRoomPlayerInfo = list[i];
			if (battleRoomPlayerInfo.userid == (long)((ulong)SysEnv.userID))
			{
				num = battleRoomPlayerInfo.group;
			}
			if (battleRoomPlayerInfo.group == 0)
			{
				this.list1.Add(battleRoomPlayerInfo);
			}
			if (battleRoomPlayerInfo.group == 1)
			{
				this.list2.Add(battleRoomPlayerInfo);
			}
			this.list1.Sort(new BattleServerInfoHandle.PlayerInfoCompare());
			this.list2.Sort(new BattleServerInfoHandle.PlayerInfoCompare());
		}
		if (num == 0)
		{
			this.BindGroup(this.team1, this.list1);
			this.BindGroup(this.team2, this.list2);
		}
		else
		{
			this.BindGroup(this.team1, this.list2);
			this.BindGroup(this.team2, this.list1);
		}
	}
	/// <summary>
	/// Each grid has seven child rows; players past the count fill rows in order and unused rows
	/// are hidden, so at most seven per team show. Team1 rows are bound with side 1, team2 with
	/// side 2. A repeated userid makes Dictionary.Add throw.
	/// </summary>
	private void BindGroup(UIGrid grid, List<BattleRoomPlayerInfo> list)
	{
		if (grid == this.team1)
		{
			for (int i = 0; i < 7; i++)
			{
				UIBattleLoadingItem component = grid.transform.GetChild(i).GetComponent<UIBattleLoadingItem>();
				if (i <= list.Count - 1)
				{
					component.BindPlayer(list[i], 1);
					this.loadingItems.Add(list[i].userid, component);
				}
				else
				{
					component.gameObject.SetActive(false);
				}
			}
		}
		else
		{
			for (int j = 0; j < 7; j++)
			{
				UIBattleLoadingItem component2 = grid.transform.GetChild(j).GetComponent<UIBattleLoadingItem>();
				if (j <= list.Count - 1)
				{
					component2.BindPlayer(list[j], 2);
					this.loadingItems.Add(list[j].userid, component2);
				}
				else
				{
					component2.gameObject.SetActive(false);
				}
			}
		}
	}
	/// <summary>
	/// Registers OnBattleLoadState as the handler for server load-state replies; OnDestroy clears
	/// it.
	/// </summary>
	private void Awake()
	{
		BattleLoading.instance = this;
		this.loadingSprite.GetComponent<UIProgressBar>().value = 0.2f;
		BattleLoading.SetState(BattleLoading.State.none);
		Proto.delegate_BattleLoadStateRsp = new Proto.Delegate_BattleLoadStateRsp(this.OnBattleLoadState);
		this.tips.text = Table.GameTips.GetCurrent().Tip;
		SystemLoader.Instance.StopBGM();
	}
	private void Start()
	{
		base.StartCoroutine(this.StartLoadScene());
	}
	private IEnumerator StartLoadScene()
	{
		yield return null;
		yield return null;
		BattleLoading.SetState(BattleLoading.State.loadScene);
		yield break;
	}
	/// <summary>
	/// Resets instance and state so the next Instance call builds a fresh screen and the step
	/// sequence can start again.
	/// </summary>
	private void OnDestroy()
	{
		ResManager.RemoveUser(this);
		UnityEngine.Object.Destroy(BattleLoading.ui.gameObject);
		Proto.delegate_BattleLoadStateRsp = null;
		Resources.UnloadUnusedAssets();
		BattleLoading.instance = null;
		BattleLoading.state = BattleLoading.State.none;
	}
	protected void OnBattleLoadState(BattleLoadStateRsp p)
	{
		// Uids with no bound row are skipped.
		for (int i = 0; i < p.uid.Count; i++)
		{
			if (this.loadingItems.ContainsKey(p.uid[i]))
			{
				this.loadingItems[p.uid[i]].SetLoaded();
			}
		}
	}
	private void Update()
	{
		this.UpdateState();
	}
	private void UpdateState()
	{
		float value = 0f;
		switch (BattleLoading.state)
		{
		case BattleLoading.State.loadScene:
			value = 0.2f;
			break;
		case BattleLoading.State.loadPlayers:
			// Spawning fills 0.6 to 1.0 of the bar: with 3 of 6 players spawned, 0.6 + 0.5 × 0.4 =
			// 0.8.
			value = 0.6f + (float)BattleLoading.playerLoaded / (float)BattleServerInfoHandle.battleInfos.otherPlayerInfos.Count * 0.4f;
			this.loadingSprite.GetComponent<UIProgressBar>().value = value;
			break;
		}
	}
}

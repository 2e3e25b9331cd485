/*
 * Runs the in-battle HUD for the local player: the HP bar with a fading damage trail, module and
 * crew damage icons, the bullet selector, quick chat, battle-item slots, kill counters, team
 * tank-type icons, off-screen enemy arrows and flag markers. Awake builds everything once through
 * InitOnAwake, and InitOnBattleStart must be called later to show the snipe button, open input and
 * start listening for module and crew damage. LateUpdate refreshes speed, HP colour, fire
 * cooldown, indicators and flags every frame, and runs sorting and countdowns on a 0.5 s tick.
 * Module and crew states are read from and written back into the static tank-module and
 * crew-module dictionaries on BattleServerInfoHandle, which several methods here share.
 */
using System;
using System.Collections.Generic;
using DataWrapper;
using Message;
using Struct;
using DortaLix;
using UnityEngine;


public class UIBattle : MonoBehaviour
{
	public float accuracyFactor = 10f;

	public float aimMaxCircle = 5f;

	/// <summary>
	/// Rebuilt by InitFlag from the map's area data, keeping only flag points and the two home
	/// areas; it is cleared first, so repeated calls do not pile up entries.
	/// </summary>
	public List<LevelAreaData> areaPassList = new List<LevelAreaData>();

	/// <summary>
	/// Indexed in parallel with LevelManagerBase.instance.flags by InitFlag and UpdateFlagPos, so
	/// it needs at least as many entries as the scene has flags.
	/// </summary>
	public UISprite[] flagIcons;

	public UILabel label_distance;

	public UILabel label_CD;

	public UIBattleLockRect lockRect;

	public UIWidget indicatorRoot;

	/// <summary>
	/// Collected from indicatorRoot's children in Awake. Slot j shows the arrow for the j-th enemy
	/// in UpdateIndicators, which also clears slots up to index 6, so the root needs at least seven
	/// sprites.
	/// </summary>
	protected UISprite[] indicatorSprites;

	public UIBattleKillNotify killNotify;

	public UIGrid skillGrid;

	public UITexture snipeBG;

	public UISprite lockedBG;

	public UIBattleKillGrid playerKillGroup;

	public UIBattleKillGrid enemyKillGroup;

	public GameObject miniMap;

	[Header("血条")]
	public GameObject hpAction;

	public GameObject tankModel;

	public GameObject pilotModel;

	public UISprite hp;

	public UIProgressBar hp_prog;

	public UISprite hpke;

	public UISprite hpke1;

	public UISprite fireCD;

	[Header("模块损坏相关")]
	public UISprite[] tankModuleStates;

	/// <summary>
	/// Indexed by crew id minus one, with the same child-icon layout as tankModuleStates.
	/// </summary>
	public UISprite[] tankPilotStates;

	public GameObject go_fire_joystick;

	public GameObject go_move_joystick;

	public UILabel Label_OwnSideKill;

	public UILabel Label_EnemySideKill;

	public UILabel Label_Time;

	/// <summary>
	/// Set in InitVariates during InitOnAwake and cleared in OnDestroy; CreateTankUI refuses to
	/// build tank UIs while it is unset.
	/// </summary>
	public static UIBattle instance;

	protected List<UISprite> uiFlags = new List<UISprite>();

	/// <summary>
	/// Scratch colour for the damage trail; SetHPColor only ever writes its r, g and b channels.
	/// </summary>
	private Color hpColor = default(Color);

	/// <summary>
	/// Target colour for the HP bar; LateUpdate eases hp.color toward it every frame.
	/// </summary>
	private Color currentHPColor;

	protected GameObject selectedEffect;

	private int selfSideKill;

	/// <summary>
	/// These three positions and the two heights are captured once by InitUIPosition and used by
	/// MoveAction as the base layout for stacking the panels.
	/// </summary>
	private Vector3 pilotInitPos = Vector3.zero;

	private Vector3 moduleInitPos = Vector3.zero;

	private Vector3 hpInitPos = Vector3.zero;

	private float pilotHeight;

	private float moduleHeight;

	/// <summary>
	/// Guards InitOnAwake so the HUD is built only once per instance.
	/// </summary>
	private bool initedOnAwake;

	/// <summary>
	/// Guards InitOnBattleStart so battle-start setup runs only once.
	/// </summary>
	private bool initedOnStart;

	/// <summary>
	/// Latches ShowLookItemEffect so the look-item intro tweens play only once.
	/// </summary>
	private bool isShowLookEffect;

	public GameObject Go_BtnSnipe;

	public GameObject Go_LockCenter;

	public GameObject Go_LockGroup;

	public UISprite lightened;

	public UILabel Lab_Speed;

	public UILabel Lab_HP;

	public UIButton Btn_Fire;

	/// <summary>
	/// Joystick positions captured in InitSettingOnAwake, before any other setup moves them.
	/// </summary>
	private Vector3 fire;

	private Vector3 move;

	/// <summary>
	/// UIs of every other player's tank, created in InitOnAwake; ShowTankUI and SortTankUI walk
	/// this list.
	/// </summary>
	private List<UITank> uitanks = new List<UITank>();

	/// <summary>
	/// Reused scratch list that SortTankUI clears and refills each tick.
	/// </summary>
	private List<UITank> showingUIs = new List<UITank>();

	private float tankBaseSkillCD;

	public UILabel ping;

	public GameObject go_showKillPanel;

	public UIGrid gridKill;

	public UIGrid grid_myTankIconGrid;

	public UIGrid grid_enemyTankIconGrid;

	[Header("坦克类型图标")]
	public GameObject go_tankType;

	protected UIEventManager eventManager;

	/// <summary>
	/// Maps player user id to that player's icon in the top grids. It is created only in
	/// InitTankType, which is skipped in the first guide battle, so it stays null there;
	/// OnAnyPlayerDead checks for that.
	/// </summary>
	private Dictionary<uint, UISprite> playerTankIconDic;

	public GameObject go_top;

	public GameObject go_hp;

	public UISprite m_TimeBg;

	public GameObject go_openRecord;

	public GameObject go_setingBtn;

	public UIPlayTween timePlayTween;

	/// <summary>
	/// Latch so the red tint and blink on the timer background are applied only once after time
	/// first drops to 30 s.
	/// </summary>
	private bool _SetTimebgColorRed;

	private float _PilotSpSkillTime;

	public UISprite go_Reverse;

	public UILabel bulletNum;

	/// <summary>
	/// Countdown state per battle-item id, created the first time UpdateBattleItemCD sees that item
	/// cooling down.
	/// </summary>
	private Dictionary<int, BattleItem> showed = new Dictionary<int, BattleItem>();

	[Header("战场道具")]
	public UIMainBattleItemView[] battleItems;

	public UIGrid battleItemGrid;

	public UIGrid battleLookItemGrid;

	public List<UITweener> tweens;

	[Header("子弹")]
	public UISprite clickButton;

	public UILabel currentBulletNum;

	public UISprite currentBulletIcon;

	public UISprite back;

	public GameObject bullectSettingWidget;

	public UISprite bulletIcon;

	[Header("聊天")]
	public GameObject quickMessageBtn;

	public UILabel quickMessageLabel;

	public GameObject quickMessagePanel;

	public List<GameObject> messages;

	/// <summary>
	/// Quick-message cooldown counted in 0.5 s ticks. A send sets it to 6, and UpdateMessageCD
	/// decrements it once per tick, so the button stays locked for 3 s.
	/// </summary>
	private int lastQuickSendTime;

	/// <summary>
	/// Localized quick-message texts. Each entry's index matches the button at the same index in
	/// messages and is sent as the message id.
	/// </summary>
	public static string[] messageIds = new string[0];

	protected UIBattleSkillItem[] skillItems;

	private GameObject _EF_baozoujindutiao;

	public UILabel battleEndTips;

	protected GameObject uiSettings = null;

	public UIInput chatInput;

	[Header("开始需要隐藏的widget")]
	public GameObject hide;

	/// <summary>
	/// Kept so OnDestroy can remove the same delegate from chatInput.
	/// </summary>
	private EventDelegate onSubmit;

	private float speedUpdateTime;

	/// <summary>
	/// Pending timer that hides the quick-message panel after it closes; it is stopped before a new
	/// one starts so an older timer cannot hide a panel that has just reopened.
	/// </summary>
	private DortaLix.ActionDelay delayAtion;

	public static BulletType currentBulletType;

	/// <summary>
	/// True while the bullet selector is expanded; it is toggled by OnChangeBullet and forced false
	/// when the bullet type changes.
	/// </summary>
	private bool open;

	/// <summary>
	/// Last burst count written to bulletNum, so the label text is only rewritten when the count
	/// changes.
	/// </summary>
	protected int lastRunningNum;

	/// <summary>
	/// Filled by InitBattleItems, split by item table Type: 1 goes into itemUse and 2 into
	/// itemLook.
	/// </summary>
	private List<Struct.BattleItem> itemUse = new List<Struct.BattleItem>();

	private List<Struct.BattleItem> itemLook = new List<Struct.BattleItem>();

	public bool showFlag;

	private Vector2 size = default(Vector2);

	private Vector2 totalSize = default(Vector2);

	private int enemySideKill;

	/// <summary>
	/// HP from the previous SetHP call; a lower new value triggers the damage trail.
	/// </summary>
	private int _LastHp = 0;

	private DateTime sinceDt;

	/// <summary>
	/// Time of the last 0.5 s tick in LateUpdate; UpdateBattleItemCD also reads it as the elapsed
	/// time for its countdowns.
	/// </summary>
	protected float lastUpdateTime;

	/// <summary>
	/// Shared static click handler for the score button, created once and reused by every instance.
	/// </summary>
	private static UIEventListener.VoidDelegate ccr;

	/// <summary>
	/// Teammates and opponents taken from the room's other-player infos by InitTankType, then
	/// re-sorted by SortTopHeadUI.
	/// </summary>
	List<Struct.BattleRoomPlayerInfo> friend = new List<Struct.BattleRoomPlayerInfo>();

	List<Struct.BattleRoomPlayerInfo> enemy = new List<Struct.BattleRoomPlayerInfo>();

	/// <summary>
	/// Last whole second at which the final-30-second tween played. 600 is the reset value, kept
	/// above the 30 s threshold so the first qualifying tick always plays.
	/// </summary>
	private int lasttime = 600;

	private List<TankBase> indicatorList = new List<TankBase>();

	/// <summary>
	/// Fills the quick-message texts, wires the toggle button and each message button, and hooks
	/// chat submit. Each message button takes the text at the same index, so messages must have at
	/// most six entries.
	/// </summary>
	public void InitQuickMessage()
	{
		battleEndTips.gameObject.SetActive(false);
		UIBattle.messageIds = new string[]
		{
			Common.Localized("收到"),
			Common.Localized("进攻"),
			Common.Localized("请求支援"),
			Common.Localized("迅速战旗"),
			Common.Localized("守护旗帜"),
			Common.Localized("保持静止")
		};
		if (this.quickMessageBtn != null)
		{
			this.quickMessagePanel.SetActive(false);
			UIEventListener.Get(this.quickMessageBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnOpenQuickMessage);
			this.quickMessageLabel.text = string.Empty;
		}
		for (int i = 0; i < this.messages.Count; i++)
		{
			UIEventListener.Get(this.messages[i]).onClick = new UIEventListener.VoidDelegate(this.OnClickSendQuickMessage);
			this.messages[i].GetComponentInChildren<UILabel>().text = UIBattle.messageIds[i];
		}
		// On each submit, sends whatever chatInput currently holds as a free-text talk request for
		// this battle instance.
		this.onSubmit = new EventDelegate(delegate()
		{
			BattleQuickTalkReq battleQuickTalkReq = new BattleQuickTalkReq();
			battleQuickTalkReq.instanceID = BattleServerInfoHandle._instanceID;
			battleQuickTalkReq.message = (RakNet.RakString)this.chatInput.value;
			Common.SendNewProto(battleQuickTalkReq, true, false, 254u);
		});
		this.chatInput.onSubmit.Add(this.onSubmit);
	}

	/// <summary>
	/// Throttled speed readout. Because speedUpdateTime is set 0.2 s ahead and the check also waits
	/// 0.2 s, updates land about 0.4 s apart: an update at t = 10 sets 10.2, and the next passes
	/// only once t &gt; 10.4.
	/// </summary>
	public void UpdateSpeed()
	{
		if (Time.time - this.speedUpdateTime <= 0.2f)
		{
			return;
		}
		// Stays empty when there is no local tank or motor, which blanks the label.
		string text = string.Empty;
		this.speedUpdateTime = Time.time + 0.2f;
		if (TankPlayer.instance && TankPlayer.instance.motor != null)
		{
			if (TankPlayer.instance.IsAlive())
			{
				text = string.Format("{0:F0}km/h", TankPlayer.instance.motor.GetCurrentSpeed());
			}
			else
			{
				text = "0km/h";
			}
		}
		if (Lab_Speed)
		{
			Lab_Speed.text = text;
		}
	}

	/// <summary>
	/// The button's index in messages is the message id that gets sent. The panel is closed with a
	/// null sender so no close sound plays, and the 3 s cooldown starts.
	/// </summary>
	private void OnClickSendQuickMessage(GameObject go)
	{
		int num = this.messages.IndexOf(go);
		if (num != -1)
		{
			BattleQuickNotifyReq battleQuickNotifyReq = new BattleQuickNotifyReq();
			battleQuickNotifyReq.instanceID = BattleServerInfoHandle._instanceID;
			battleQuickNotifyReq.messageID = num;
			Common.SendNewProto(battleQuickNotifyReq, true, false, 254u);
			this.OnOpenQuickMessage(null);
			this.lastQuickSendTime = 6;
		}
	}

	/// <summary>
	/// Toggles the quick-message panel. Opening activates it and plays its tweens forward from the
	/// start. Closing plays them in reverse and deactivates the panel after 0.24 s, the length the
	/// closing tweens are given to finish.
	/// </summary>
	private void OnOpenQuickMessage(GameObject go)
	{
		bool flag = !this.quickMessagePanel.gameObject.activeSelf;
		if (flag)
		{
			BattleSoundManager.UIopen();
			this.quickMessagePanel.gameObject.SetActive(true);
			UITweener[] components = this.quickMessagePanel.GetComponents<UITweener>();
			foreach (UITweener uitweener in components)
			{
				uitweener.PlayForward();
				uitweener.ResetToBeginning();
				uitweener.enabled = true;
			}
		}
		else
		{
			// A null sender marks a close done by code, which stays silent.
			if (go != null)
			{
				BattleSoundManager.UIclose();
			}
			UITweener[] components2 = this.quickMessagePanel.GetComponents<UITweener>();
			foreach (UITweener uitweener2 in components2)
			{
				uitweener2.PlayReverse();
				uitweener2.ResetToBeginning();
				uitweener2.enabled = true;
			}
			if (this.delayAtion != null)
			{
				Singleton<DortaLix.Timer>.Instance.Stop(this.delayAtion);
			}
			this.delayAtion = new DortaLix.ActionDelay(0.24f, delegate
			{
				this.quickMessagePanel.gameObject.SetActive(false);
			});
			Singleton<DortaLix.Timer>.Instance.Run(this.delayAtion);
		}
	}

	/// <summary>
	/// Hooks the bullet button and both bullet events to one handler, then finds the ammo entry
	/// that matches the selected type and shows its icon and a "type:count" label, for example
	/// "AP:30". If no entry matches, the icons and currentBulletType keep their previous values.
	/// </summary>
	public void InitCurrentBullet()
	{
		UIEventListener.Get(this.clickButton.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnChangeBullet);
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.PlayerBulletTypeChange, new EventHandleDelegate(this.OnRecvBulletTypeChange));
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.PlayerBulletUpdate, new EventHandleDelegate(this.OnRecvBulletTypeChange));
		for (int i = 0; i < BattlePlayer.self.pro.bullet.Count; i++)
		{
			Struct.BattleBullet battleBullet = BattlePlayer.self.pro.bullet[i];
			BulletType bulletType = (BulletType)battleBullet.type;
			if (BattlePlayer.self.pro.bulletType == battleBullet.type)
			{
				BulletType bulletType2 = bulletType;
				if (bulletType2 != BulletType.AP)
				{
					if (bulletType2 != BulletType.APCR)
					{
						if (bulletType2 != BulletType.HE)
						{
							if (bulletType2 == BulletType.HEAT)
							{
								this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_heat);
								this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_heat);
							}
						}
						else
						{
							this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_he);
							this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_he);
						}
					}
					else
					{
						this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_apcr);
						this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_apcr);
					}
				}
				else
				{
					this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_ap);
					this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_ap);
				}
				UIBattle.currentBulletType = bulletType;
				this.currentBulletNum.text = string.Format("{0}:{1}", bulletType, battleBullet.num);
			}
		}
	}

	/// <summary>
	/// args[0] is the bullet type as an int and args[1] its count. An update event only rewrites
	/// the label when it is for the type in use. A type change collapses an open selector, swaps
	/// both icons, and pulses each one.
	/// </summary>
	private void OnRecvBulletTypeChange(GameEventType e, params object[] args)
	{
		BulletType bulletType = (BulletType)((int)args[0]);
		int num = (int)args[1];
		GameEventType gameEventType = e;
		switch (gameEventType)
		{
		case GameEventType.PlayerBulletUpdate:
		{
			if (bulletType == UIBattle.currentBulletType)
			{
				this.currentBulletNum.text = string.Format("{0}:{1}", bulletType, num);
			}
			break;
		}
		case GameEventType.PlayerBulletTypeChange:
			if (this.bullectSettingWidget)
			{
				UIBattle.currentBulletType = bulletType;
				if (this.open)
				{
					this.ShowChangeBulletAction(false);
					this.open = false;
				}
				TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(this.currentBulletIcon.gameObject);
				ts.duration = 0.3f;
				ts.from = Vector3.one;
				ts.to = Vector3.one * 1.2f;
				ts.delay = 0.3f;
				ts.PlayForward();
				ts.ResetToBeginning();
				ts.enabled = true;
				// The reverse is scheduled at delay + duration = 0.6 s, so the icon grows to 1.2
				// after 0.3 s and then shrinks back.
				Singleton<DortaLix.Timer>.Instance.Run(new DortaLix.ActionDelay(ts.delay + ts.duration, delegate
				{
					ts.PlayReverse();
					ts.ResetToBeginning();
					ts.enabled = true;
				}));
			}
			switch (bulletType)
			{
			case BulletType.AP:
				this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_ap);
				break;
			case BulletType.APCR:
				this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_apcr);
				break;
			case BulletType.HE:
				this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_he);
				break;
			case BulletType.HEAT:
				this.currentBulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_heat);
				break;
			}
			this.currentBulletNum.text = string.Format("{0}:{1}", bulletType, num);
			if (this.bulletIcon)
			{
				switch (bulletType)
				{
				case BulletType.AP:
					this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_ap);
					break;
				case BulletType.APCR:
					this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_apcr);
					break;
				case BulletType.HE:
					this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_he);
					break;
				case BulletType.HEAT:
					this.bulletIcon.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.bullet_heat);
					break;
				}
				TweenScale ts = NGUITools.AddMissingComponent<TweenScale>(this.bulletIcon.gameObject);
				ts.duration = 0.3f;
				ts.from = Vector3.one;
				ts.to = Vector3.one * 1.2f;
				ts.delay = 0.3f;
				ts.PlayForward();
				ts.ResetToBeginning();
				ts.enabled = true;
				Singleton<DortaLix.Timer>.Instance.Run(new DortaLix.ActionDelay(ts.delay + ts.duration, delegate
				{
					ts.PlayReverse();
					ts.ResetToBeginning();
					ts.enabled = true;
				}));
			}
			break;
		}
	}

	/// <summary>
	/// Besides this object, it toggles the fire joystick's parent and the move joystick, which may
	/// sit outside this hierarchy.
	/// </summary>
	public void Show(bool b)
	{
		this.go_fire_joystick.transform.parent.gameObject.SetActive(b);
		this.go_move_joystick.gameObject.SetActive(b);
		base.gameObject.SetActive(b);
	}

	public void ShowTankUI(bool b)
	{
		for (int i = 0; i < this.uitanks.Count; i++)
		{
			if (this.uitanks[i] != null)
			{
				this.uitanks[i].gameObject.SetActive(b);
			}
		}
	}

	/// <summary>
	/// Opening hides the current-bullet icon and shows the back sprite, then slides each selector
	/// child left by cellWidth × (count − i). With four children and a cellWidth of 80, child 0
	/// goes to −320 and child 3 to −80. Closing plays the same tweens in reverse and deactivates
	/// the widget after 0.3 s, matching the tween duration.
	/// </summary>
	private void ShowChangeBulletAction(bool open)
	{
		this.currentBulletIcon.gameObject.SetActive(!open);
		this.back.gameObject.SetActive(open);
		if (open)
		{
			if (this.bullectSettingWidget)
			{
				this.bullectSettingWidget.gameObject.SetActive(true);
				UIGrid componentInChildren = this.bullectSettingWidget.GetComponentInChildren<UIGrid>();
				List<Transform> childList = componentInChildren.GetChildList();
				for (int i = 0; i < childList.Count; i++)
				{
					TweenPosition tweenPosition = NGUITools.AddMissingComponent<TweenPosition>(childList[i].gameObject);
					tweenPosition.from = Vector3.zero;
					tweenPosition.to = new Vector3(-componentInChildren.cellWidth * (float)(childList.Count - i), 0f, 0f);
					tweenPosition.PlayForward();
					tweenPosition.ResetToBeginning();
					tweenPosition.duration = 0.3f;
					tweenPosition.enabled = true;
				}
			}
		}
		else if (this.bullectSettingWidget)
		{
			this.bullectSettingWidget.gameObject.SetActive(true);
			UIGrid componentInChildren2 = this.bullectSettingWidget.GetComponentInChildren<UIGrid>();
			List<Transform> childList2 = componentInChildren2.GetChildList();
			for (int j = 0; j < childList2.Count; j++)
			{
				TweenPosition tweenPosition2 = NGUITools.AddMissingComponent<TweenPosition>(childList2[j].gameObject);
				tweenPosition2.from = Vector3.zero;
				tweenPosition2.to = new Vector3(-componentInChildren2.cellWidth * (float)(childList2.Count - j), 0f, 0f);
				tweenPosition2.PlayReverse();
				tweenPosition2.ResetToBeginning();
				tweenPosition2.duration = 0.3f;
				tweenPosition2.enabled = true;
			}
			Singleton<DortaLix.Timer>.Instance.Run(new DortaLix.ActionDelay(0.3f, delegate
			{
				this.bullectSettingWidget.gameObject.SetActive(false);
			}));
		}
	}

	private void OnChangeBullet(GameObject go)
	{
		this.open = !this.open;
		this.ShowChangeBulletAction(this.open);
	}

	/// <summary>
	/// Shows the sprite for 3 s. A second call within that window does not extend it, because the
	/// first timer still sets alpha back to 0.
	/// </summary>
	public void Lightened()
	{
		this.lightened.alpha = 1f;
		Singleton<DortaLix.Timer>.Instance.Run(new DortaLix.ActionDelay(3f, delegate
		{
			this.lightened.alpha = 0f;
		}));
	}

	/// <summary>
	/// The burst count is visible only while the turret is in running fire; otherwise the label is
	/// hidden by alpha.
	/// </summary>
	public void UpdateBulletNum(ATurret a)
	{
		if (a.isRunningFire)
		{
			int runingNum = a.GetRuningNum();
			if (runingNum != this.lastRunningNum)
			{
				this.bulletNum.text = runingNum.ToString();
				this.lastRunningNum = runingNum;
			}
			this.bulletNum.alpha = 1f;
		}
		else
		{
			this.bulletNum.alpha = 0f;
		}
	}

	public void OnFoundPlayer()
	{
	}

	public void AddDiscover(Table.Tank data)
	{
	}

	/// <summary>
	/// Marks flags as shown, gathers the flag and home areas, hides every flag icon until
	/// UpdateFlagPos places it, and colours each flag by its owner. Owner 0 is green for a player
	/// in group "0" and red otherwise; owner 1 is the reverse; any other owner value is green.
	/// </summary>
	public void InitFlag()
	{
		this.showFlag = true;
		this.areaPassList.Clear();
		if (LevelManagerBase.instance != null)
		{
			if (LevelManagerBase.instance.mapData != null)
			{
				foreach (LevelAreaData item in LevelManagerBase.instance.mapData.areaDatas)
				{
					if (item.type == LevelAreaData.Type.FlagPoint || item.type == LevelAreaData.Type.Home1 || item.type == LevelAreaData.Type.Home2)
					{
						this.areaPassList.Add(item);
					}
				}
			}
			for (int i = 0; i < this.flagIcons.Length; i++)
			{
				this.flagIcons[i].alpha = 0f;
			}
			for (int j = 0; j < LevelManagerBase.instance.flags.Count; j++)
			{
				LevelManagerBase.SceneFlag sceneFlag = LevelManagerBase.instance.flags[j];
				switch (sceneFlag.data.comp)
				{
				case 0:
					if (TankPlayer.instance.GetGroup() == "0")
					{
						this.flagIcons[j].color = Color.green;
					}
					else
					{
						this.flagIcons[j].color = Color.red;
					}
					break;
				case 1:
					if (TankPlayer.instance.GetGroup() == "0")
					{
						this.flagIcons[j].color = Color.red;
					}
					else
					{
						this.flagIcons[j].color = Color.green;
					}
					break;
				default:
					this.flagIcons[j].color = Color.green;
					break;
				}
			}
		}
	}

	/// <summary>
	/// The setter also writes the label, so increments through the property keep the display in
	/// step.
	/// </summary>
	public int SelfSideKill
	{
		get
		{
			return this.selfSideKill;
		}
		set
		{
			this.selfSideKill = value;
			this.Label_OwnSideKill.text = this.selfSideKill.ToString();
		}
	}

	public int EnemySideKill
	{
		get
		{
			return this.enemySideKill;
		}
		set
		{
			this.enemySideKill = value;
			this.Label_EnemySideKill.text = this.enemySideKill.ToString();
		}
	}

	/// <summary>
	/// A dead tank from a different group than the local player counts as a kill for our side; a
	/// dead tank from our own group counts for the enemy. The top icons are re-sorted only when the
	/// dead player has an icon, which also skips the guide battle where the dictionary is null.
	/// </summary>
	public void OnAnyPlayerDead(uint _uid)
	{
		TankBase playerTank = LevelManagerBase.GetPlayerTank(_uid);
		if (!playerTank || !TankPlayer.instance)
		{
			return;
		}
		if (playerTank.GetGroup() != BattlePlayer.self.playerTank.GetGroup())
		{
			this.SelfSideKill++;
		}
		else
		{
			this.EnemySideKill++;
		}
		if (this.playerTankIconDic != null && this.playerTankIconDic.ContainsKey(_uid))
		{
			this.SortTopHeadUI();
		}
	}

	/// <summary>
	/// Counts players who are already dead when the HUD is built, for example when joining a battle
	/// in progress.
	/// </summary>
	public void InitSideKill()
	{
		foreach (BattlePlayer battlePlayer in BattlePlayerManager.players.Values)
		{
			if (battlePlayer.playerTank != null && !battlePlayer.playerTank.IsAlive())
			{
				this.OnAnyPlayerDead(battlePlayer.id);
			}
		}
	}

	/// <summary>
	/// _fa is the fill fraction for the bar. When HP drops, the trail sprites are scaled to the old
	/// fraction and shown at full alpha; LateUpdate then fades the trail. For example, going from
	/// 800 to 600 of 1000 leaves the trail at 0.8 over a bar at 0.6.
	/// </summary>
	public void SetHP(float _fa, int _hp, int _hpMax)
	{
		if (this.hpke && this._LastHp > _hp)
		{
			this.hpke.transform.localScale = new Vector3((float)this._LastHp / (float)_hpMax, 1f, 1f);
			this.hpke1.transform.localScale = new Vector3((float)this._LastHp / (float)_hpMax, 1f, 1f);
			this.hpke.alpha = 1f;
			this.hpke1.alpha = 1f;
			this.hpke1.transform.GetComponent<TweenAlpha>().Play();
		}
		if (this.hp_prog)
		{
			this.hp_prog.value = _fa;
		}
		if (this.hp)
		{
			this.hp.fillAmount = _fa;
		}
		if (this.Lab_HP)
		{
			this.Lab_HP.text = _hp + "/" + _hpMax;
		}
		this._LastHp = _hp;
	}

	/// <summary>
	/// Maps the three bar colours to darker trail colours. Any other colour still becomes the bar's
	/// target but leaves the trail colour unchanged.
	/// </summary>
	public void SetHPColor(Color c)
	{
		this.currentHPColor = c;
		if (this.currentHPColor == Color.green)
		{
			this.hpColor.r = 0f;
			this.hpColor.g = 0.6f;
			this.hpColor.b = 0f;
			this.hpke.color = this.hpColor;
		}
		else if (this.currentHPColor == Color.yellow)
		{
			this.hpColor.r = 0.49019608f;
			this.hpColor.g = 0.45490196f;
			this.hpColor.b = 0f;
			this.hpke.color = this.hpColor;
		}
		else if (this.currentHPColor == Color.red)
		{
			this.hpColor.r = 0.68235296f;
			this.hpColor.g = 0.03529412f;
			this.hpColor.b = 0f;
			this.hpke.color = this.hpColor;
		}
	}

	/// <summary>
	/// indicatorSprites and the joystick positions are captured before InitOnAwake runs. The
	/// look-item tweens start disabled until ShowLookItemEffect enables them.
	/// </summary>
	private void Awake()
	{
		this.indicatorSprites = this.indicatorRoot.GetComponentsInChildren<UISprite>();
		this.InitSettingOnAwake();
		this.InitOnAwake();
		this.InitSkills();
		foreach (UITweener uitweener in this.tweens)
		{
			uitweener.enabled = false;
		}
	}

	private void InitSkills()
	{
		this.skillItems = this.skillGrid.GetComponentsInChildren<UIBattleSkillItem>();
		for (int i = 0; i < this.skillItems.Length; i++)
		{
			this.skillItems[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Reactivates the slot that already holds this skill id; otherwise it puts the skill into the
	/// first inactive slot. If every slot is active, the skill is not shown.
	/// </summary>
	public void AddSkill(uint id)
	{
		bool flag = false;
		for (int i = 0; i < this.skillItems.Length; i++)
		{
			UIBattleSkillItem uibattleSkillItem = this.skillItems[i];
			if (uibattleSkillItem.id == id)
			{
				uibattleSkillItem.Activate();
				flag = true;
				break;
			}
		}
		if (!flag)
		{
			for (int j = 0; j < this.skillItems.Length; j++)
			{
				UIBattleSkillItem uibattleSkillItem2 = this.skillItems[j];
				if (!uibattleSkillItem2.gameObject.activeSelf)
				{
					uibattleSkillItem2.SetSkill(id);
					break;
				}
			}
		}
	}

	/// <summary>
	/// The module handler is subscribed even in the first guide battle, but replaying stored module
	/// states is skipped there.
	/// </summary>
	private void InitModel()
	{
		Proto.delegate_BattleTankModuleRsp += new Proto.Delegate_BattleTankModuleRsp(this.OnRecvTankModule);
		if (SysEnv.firstBattleGuide)
		{
			return;
		}
		foreach (KeyValuePair<int, BattleServerInfoHandle.TankModule> keyValuePair in BattleServerInfoHandle.tankModules)
		{
			this.RefreshTankModuleState(keyValuePair.Value);
		}
	}

	/// <summary>
	/// Replays one stored module state. Ids 1, 2, 4 and 5 drive the gun, turret and motor parts,
	/// broken when state is 2 and repaired otherwise; other ids only update the icon. States 0 and
	/// 1 also re-stack the panels, and state 1 raises the matching light-damage event; state 2
	/// leaves the layout as it is.
	/// </summary>
	private void RefreshTankModuleState(BattleServerInfoHandle.TankModule p)
	{
		this.SetModuleState(p.info);
		if (p.info.state == 2)
		{
			switch (p.info.id)
			{
			case 1:
				TankPlayer.instance.part_gun.Broke(true);
				break;
			case 2:
				TankPlayer.instance.part_turret.Broke(true);
				break;
			case 4:
			case 5:
				TankPlayer.instance.motor.Broke(true);
				break;
			}
		}
		else
		{
			switch (p.info.id)
			{
			case 1:
				TankPlayer.instance.part_gun.Broke(false);
				break;
			case 2:
				TankPlayer.instance.part_turret.Broke(false);
				break;
			case 4:
			case 5:
				TankPlayer.instance.motor.Broke(false);
				break;
			}
		}
		if (p.info.state == 0)
		{
			if (this.isAnyPilotModuleBroken())
			{
				this.MoveAction(UIBattle.State.PilotBroken);
			}
			else
			{
				this.MoveAction(UIBattle.State.Ok);
			}
		}
		else if (p.info.state == 1)
		{
			if (p.info.id == 1)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenBarrel, new object[]
				{
					false
				});
			}
			else if (p.info.id == 2)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTurret, new object[]
				{
					false
				});
			}
			else if (p.info.id == 4)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTrack, new object[]
				{
					false
				});
			}
			else if (p.info.id == 5)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenEngine, new object[]
				{
					false
				});
			}
			if (this.isAnyPilotModuleBroken())
			{
				this.MoveAction(UIBattle.State.AllBroken);
			}
			else
			{
				this.MoveAction(UIBattle.State.TankBroken);
			}
		}
	}

	/// <summary>
	/// Runs once per 0.5 s tick and takes 1000 off each cooling module. For an interval of 5000,
	/// fill goes 0.2, 0.4, 0.6, 0.8, 1.0 and then stops once currentCD is exactly 0. A value that
	/// falls below zero is clamped to 0 on the next tick.
	/// </summary>
	private void UpdateTankModuleCD()
	{
		foreach (KeyValuePair<int, BattleServerInfoHandle.TankModule> keyValuePair in BattleServerInfoHandle.tankModules)
		{
			if (keyValuePair.Value.currentCD != 0f)
			{
				if (keyValuePair.Value.currentCD <= 0f)
				{
					keyValuePair.Value.currentCD = 0f;
				}
				else
				{
					keyValuePair.Value.currentCD -= 1000f;
					this.tankModuleStates[keyValuePair.Value.info.id - 1].fillAmount = 1f - keyValuePair.Value.currentCD / (float)keyValuePair.Value.info.interval;
				}
			}
		}
	}

	/// <summary>
	/// Captures the resting layout and uses 80% of each panel's height as the step MoveAction
	/// raises panels by.
	/// </summary>
	private void InitUIPosition()
	{
		this.pilotInitPos = this.pilotModel.transform.localPosition;
		this.moduleInitPos = this.tankModel.transform.localPosition;
		this.hpInitPos = this.hpAction.transform.localPosition;
		this.pilotHeight = this.pilotModel.GetComponent<UIWidget>().localSize.y * 0.8f;
		this.moduleHeight = this.tankModel.GetComponent<UIWidget>().localSize.y * 0.8f;
	}

	/// <summary>
	/// Starts a one-second move from the current position, so retargeting mid-move continues from
	/// wherever the panel is. The object must already carry a TweenPosition.
	/// </summary>
	private void Tween(GameObject go, Vector3 to)
	{
		TweenPosition component = go.GetComponent<TweenPosition>();
		component.style = UITweener.Style.Loop;
		component.enabled = true;
		component.from = go.transform.localPosition;
		component.to = to;
		component.duration = 1f;
		component.PlayForward();
		component.style = UITweener.Style.Once;
	}

	/// <summary>
	/// Stacks the panels. Each broken panel takes the HP bar's base slot, and the HP bar is raised
	/// by the heights of the panels below it. With both broken, the tank panel sits at the base,
	/// the crew panel one module height up, and the HP bar above both.
	/// </summary>
	private void MoveAction(UIBattle.State state)
	{
		switch (state)
		{
		case UIBattle.State.Ok:
			this.Tween(this.hpAction, this.hpInitPos);
			this.Tween(this.tankModel, this.moduleInitPos);
			this.Tween(this.pilotModel, this.pilotInitPos);
			break;
		case UIBattle.State.TankBroken:
			this.Tween(this.hpAction, this.hpInitPos + new Vector3(0f, this.moduleHeight, 0f));
			this.Tween(this.tankModel, this.hpInitPos);
			this.Tween(this.pilotModel, this.pilotInitPos);
			break;
		case UIBattle.State.PilotBroken:
			this.Tween(this.hpAction, this.hpInitPos + new Vector3(0f, this.pilotHeight, 0f));
			this.Tween(this.pilotModel, this.hpInitPos);
			this.Tween(this.tankModel, this.moduleInitPos);
			break;
		case UIBattle.State.AllBroken:
			this.Tween(this.hpAction, this.hpInitPos + new Vector3(0f, this.pilotHeight + this.moduleHeight, 0f));
			this.Tween(this.pilotModel, this.hpInitPos + new Vector3(0f, this.moduleHeight, 0f));
			this.Tween(this.tankModel, this.hpInitPos);
			break;
		}
	}

	/// <summary>
	/// True if any stored crew entry has a non-zero state; an empty dictionary gives false.
	/// </summary>
	private bool isAnyPilotModuleBroken()
	{
		bool result = false;
		foreach (KeyValuePair<int, Struct.TankPilot> keyValuePair in BattleServerInfoHandle.pilotModules)
		{
			if (keyValuePair.Value.state != 0)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// State 0 means a full fill and a white icon; state 1 empties the fill and tints the icon
	/// yellow; state 2 also tints the background yellow and the icon red. UpdateTankModuleCD later
	/// refills the fill as the cooldown runs.
	/// </summary>
	private void SetModuleState(Struct.TankModule p)
	{
		int num = p.id;
		UISprite uisprite = this.tankModuleStates[num - 1];
		UISprite component = uisprite.transform.GetChild(0).GetComponent<UISprite>();
		switch (p.state)
		{
		case 0:
			uisprite.fillAmount = 1f;
			component.color = Color.white;
			break;
		case 1:
			uisprite.fillAmount = 0f;
			component.color = Color.yellow;
			break;
		case 2:
			uisprite.fillAmount = 0f;
			uisprite.color = Color.yellow;
			component.color = Color.red;
			break;
		}
	}

	/// <summary>
	/// Same mapping as SetModuleState, except state 2 does not tint the background.
	/// </summary>
	private void SetPilotState(Struct.TankPilot p)
	{
		int num = p.id;
		UISprite uisprite = this.tankPilotStates[num - 1];
		UISprite component = uisprite.transform.GetChild(0).GetComponent<UISprite>();
		switch (p.state)
		{
		case 0:
			uisprite.fillAmount = 1f;
			component.color = Color.white;
			break;
		case 1:
			uisprite.fillAmount = 0f;
			component.color = Color.yellow;
			break;
		case 2:
			uisprite.fillAmount = 0f;
			component.color = Color.red;
			break;
		}
	}

	/// <summary>
	/// For the local player, it updates the icon, raises damage or repair events, re-stacks the
	/// panels and shows messages. The messages and sound compare the new state with the stored one,
	/// so the dictionary is only overwritten at the end. For other players, only track damage (id
	/// 4) is shown on their tank UI. Attribute pairs are applied to the sending player's tank in
	/// every case.
	/// </summary>
	private void OnRecvTankModule(BattleTankModuleRsp p)
	{
		if (p.uid == (long)((ulong)SysEnv.userID))
		{
			this.SetModuleState(p.info);
			if (p.info.state != 0)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.PlayerTankModuleDamage, new object[0]);
			}
			else
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.PlayerTankModuleRepaired, new object[0]);
			}
			if (p.info.state == 0)
			{
				if (this.isAnyPilotModuleBroken())
				{
					this.MoveAction(UIBattle.State.PilotBroken);
				}
				else
				{
					this.MoveAction(UIBattle.State.Ok);
				}
			}
			else if (p.info.state == 1)
			{
				if (p.info.id == 1)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenBarrel, new object[]
					{
						false
					});
				}
				else if (p.info.id == 2)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTurret, new object[]
					{
						false
					});
				}
				else if (p.info.id == 4)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTrack, new object[]
					{
						false
					});
				}
				else if (p.info.id == 5)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenEngine, new object[]
					{
						false
					});
				}
				if (this.isAnyPilotModuleBroken())
				{
					this.MoveAction(UIBattle.State.AllBroken);
				}
				else
				{
					this.MoveAction(UIBattle.State.TankBroken);
				}
			}
			else
			{
				if (this.isAnyPilotModuleBroken())
				{
					this.MoveAction(UIBattle.State.AllBroken);
				}
				else
				{
					this.MoveAction(UIBattle.State.TankBroken);
				}
				if (p.info.id == 1)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenBarrel, new object[]
					{
						true
					});
				}
				else if (p.info.id == 2)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTurret, new object[]
					{
						true
					});
				}
				else if (p.info.id == 4)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenTrack, new object[]
					{
						true
					});
				}
				else if (p.info.id == 5)
				{
					Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.SystemBrokenEngine, new object[]
					{
						true
					});
				}
			}
			// A move from state 0 to 1 shows Desc1 in yellow and a move from 1 to 2 shows Desc2 in
			// red; a description of "0" means no text.
			if (p.info.state == 1 && BattleServerInfoHandle.tankModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.tankModules[(int)p.info.id].info.state == 0)
			{
				string desc = Table.TankDamageModule.Get(p.info.id).Desc1;
				if (desc != "0")
				{
					UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, desc, Color.yellow);
				}
			}
			else if (p.info.state == 2 && BattleServerInfoHandle.tankModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.tankModules[(int)p.info.id].info.state == 1)
			{
				string desc2 = Table.TankDamageModule.Get(p.info.id).Desc2;
				if (desc2 != "0")
				{
					UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, desc2, Color.red);
				}
			}
			// The damage sound plays for every change except a step down from state 2 to 1.
			if (p.info.state == 1 && BattleServerInfoHandle.tankModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.tankModules[(int)p.info.id].info.state == 2)
			{
			}
			else
			{
				BattleSoundManager.PlaySystemBroken(Camera.main.transform, p.info.id, p.info.state);
			}
			if (BattleServerInfoHandle.tankModules.ContainsKey((int)p.info.id))
			{
				BattleServerInfoHandle.tankModules[(int)p.info.id].info = p.info;
				// Restarting currentCD at the full interval makes UpdateTankModuleCD refill the
				// icon from empty.
				BattleServerInfoHandle.tankModules[(int)p.info.id].currentCD = (float)p.info.interval;
			}
			else
			{
				BattleServerInfoHandle.TankModule tankModule = new BattleServerInfoHandle.TankModule();
				tankModule.info = p.info;
				tankModule.currentCD = (float)p.info.interval;
				BattleServerInfoHandle.tankModules.Add((int)p.info.id, tankModule);
			}
		}
		else
		{
			TankBase playerTank = BattlePlayerManager.GetPlayer((uint)p.uid).playerTank;
			if (p.info.id == 4)
			{
				if (p.info.state == 0)
				{
					playerTank.tankUI.ShowTankTrackDamage(false);
				}
				else if (p.info.state == 1)
				{
					playerTank.tankUI.ShowTankTrackDamage(true);
				}
				else
				{
					playerTank.tankUI.ShowTankTrackDamage(true);
				}
			}
		}
		foreach (Struct.TankAttrPair tankAttrPair in p.attr)
		{
			BattlePlayerManager.GetPlayer((uint)p.uid).playerTank.dataManager.UpdateRuntimeData((TankAttrEnum)tankAttrPair.key, (long)tankAttrPair.value);
		}
	}

	/// <summary>
	/// Subscribes the crew handler and replays every stored crew state so the icons and layout
	/// match before new messages arrive.
	/// </summary>
	private void InitPilot()
	{
		Proto.delegate_BattleTankPilotRsp += new Proto.Delegate_BattleTankPilotRsp(this.OnRecvPilotModule);
		foreach (KeyValuePair<int, Struct.TankPilot> keyValuePair in BattleServerInfoHandle.pilotModules)
		{
			this.RefreshPilotState(keyValuePair.Value);
		}
	}

	/// <summary>
	/// States 1 and 2 give the same layout; only state 0 can clear the crew part of the stack.
	/// </summary>
	private void RefreshPilotState(Struct.TankPilot p)
	{
		this.SetPilotState(p);
		if (p.state == 0)
		{
			if (this.anyBrokenTankModel())
			{
				this.MoveAction(UIBattle.State.TankBroken);
			}
			else
			{
				this.MoveAction(UIBattle.State.Ok);
			}
		}
		else if (p.state == 1)
		{
			if (this.anyBrokenTankModel())
			{
				this.MoveAction(UIBattle.State.AllBroken);
			}
			else
			{
				this.MoveAction(UIBattle.State.PilotBroken);
			}
		}
		else if (this.anyBrokenTankModel())
		{
			this.MoveAction(UIBattle.State.AllBroken);
		}
		else
		{
			this.MoveAction(UIBattle.State.PilotBroken);
		}
	}

	/// <summary>
	/// True if any stored module entry has a non-zero state; an empty dictionary gives false.
	/// </summary>
	private bool anyBrokenTankModel()
	{
		bool result = false;
		foreach (KeyValuePair<int, BattleServerInfoHandle.TankModule> keyValuePair in BattleServerInfoHandle.tankModules)
		{
			if (keyValuePair.Value.info.state != 0)
			{
				result = true;
				break;
			}
		}
		return result;
	}

	/// <summary>
	/// Mirrors OnRecvTankModule for crew members. The messages are shown without checking for "0",
	/// and the stored entry is replaced only after the transition checks have read the old state.
	/// </summary>
	private void OnRecvPilotModule(BattleTankPilotRsp p)
	{
		if (p.uid == (long)((ulong)SysEnv.userID))
		{
			this.SetPilotState(p.info);
			if (p.info.state != 0)
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.PlayerPilotDamage, new object[0]);
			}
			else
			{
				Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.PlayerPilotCured, new object[0]);
			}
			if (p.info.state == 0)
			{
				if (this.anyBrokenTankModel())
				{
					this.MoveAction(UIBattle.State.TankBroken);
				}
				else
				{
					this.MoveAction(UIBattle.State.Ok);
				}
			}
			else if (p.info.state == 1)
			{
				if (this.anyBrokenTankModel())
				{
					this.MoveAction(UIBattle.State.AllBroken);
				}
				else
				{
					this.MoveAction(UIBattle.State.PilotBroken);
				}
			}
			else if (this.anyBrokenTankModel())
			{
				this.MoveAction(UIBattle.State.AllBroken);
			}
			else
			{
				this.MoveAction(UIBattle.State.PilotBroken);
			}
			if (p.info.state == 1 && BattleServerInfoHandle.pilotModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.pilotModules[(int)p.info.id].state == 0)
			{
				string desc = Table.TankDamagePilot.Get(p.info.id).Desc1;
				UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, desc, Color.yellow);
			}
			else if (p.info.state == 2 && BattleServerInfoHandle.pilotModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.pilotModules[(int)p.info.id].state == 1)
			{
				string desc2 = Table.TankDamagePilot.Get(p.info.id).Desc2;
				UIBattleInfos.instance.Set(UIBattleInfos.Type.damage, desc2, Color.red);
			}
			if (p.info.state == 1 && BattleServerInfoHandle.pilotModules.ContainsKey((int)p.info.id) && BattleServerInfoHandle.pilotModules[(int)p.info.id].state == 2)
			{
			}
			else
			{
				BattleSoundManager.PlayPilotBroken(Camera.main.transform, p.info.id, p.info.state);
			}
			if (BattleServerInfoHandle.pilotModules.ContainsKey((int)p.info.id))
			{
				BattleServerInfoHandle.pilotModules[(int)p.info.id] = p.info;
			}
			else
			{
				BattleServerInfoHandle.pilotModules.Add((int)p.info.id, p.info);
			}
		}
		foreach (Struct.TankAttrPair tankAttrPair in p.attr)
		{
			BattlePlayerManager.GetPlayer((uint)p.uid).playerTank.dataManager.UpdateRuntimeData((TankAttrEnum)tankAttrPair.key, (long)tankAttrPair.value);
		}
	}

	/// <summary>
	/// Builds the HUD once. InitVariates runs before CreateTankUI because that method needs
	/// instance set. In the first guide battle, the "Top" object is destroyed and the tank icons,
	/// flags, settings button, kill groups and quick commands are skipped. Battle items are built
	/// here so ShowLookItemEffect later knows whether look items exist.
	/// </summary>
	private void InitOnAwake()
	{
		if (!this.initedOnAwake)
		{
			this.uiSettings = Common.GenerateResource("UI/Battle/UIBattleSetting", ObjectState.State.Normal);
			Common.AddToUI(this.uiSettings);
			this.initedOnAwake = true;
			SystemLoader.uiCamera.eventReceiverMask = SystemLoader.uiCameraLayer;
			this.InitUIPosition();
			this.InitVariates();
			this.InitRootPanelForTankUIs();
			this.InitSubManagers();
			this.InitCurrentBullet();
			this.InitQuickMessage();
			if (!SysEnv.firstBattleGuide)
			{
				this.InitTankType();
				this.InitFlag();
				this.InitMainSetting();
				this.InitKillNum();
				this.ClearKillScoreAndTime();
				this.InitQuickCommand();
			}
			else
			{
				UnityEngine.Object.Destroy(base.transform.Find("Top").gameObject);
			}
			this.CheakNewerLevel();
			this.AddEventListener();
			Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.BattleItemUseRsp, new EventHandleDelegate(this.OnBattleItemUse));
			this.lightened.alpha = 0f;
			// The shared tank-UI panels are created before any per-tank UI is built.
			UITank.CreatePanels();
			foreach (BattlePlayer battlePlayer in BattlePlayerManager.players.Values)
			{
				if (battlePlayer != BattlePlayer.self)
				{
					UIBattle.CreateTankUI(battlePlayer.playerTank);
					this.uitanks.Add(battlePlayer.playerTank.tankUI);
				}
			}
			this.SetHpOnAwake();
			this.InitSideKill();
			this.InitBattleItems();
			if (this.hide.gameObject)
			{
				this.hide.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Collects the tank UIs currently showing, sorts them by distance from the camera, and hands
	/// each its rank spaced by ten: with three showing, they get 0, 10 and 20, each with a count of
	/// 3.
	/// </summary>
	private void SortTankUI()
	{
		this.showingUIs.Clear();
		for (int i = 0; i < this.uitanks.Count; i++)
		{
			if (this.uitanks[i].IsShow())
			{
				this.showingUIs.Add(this.uitanks[i]);
			}
		}
		if (this.showingUIs.Count > 0)
		{
			this.showingUIs.Sort(new Comparison<UITank>(Sorter.SortTankDistFromCamera));
			for (int j = 0; j < this.showingUIs.Count; j++)
			{
				this.showingUIs[j].SetIndex(j * 10, this.showingUIs.Count);
			}
		}
	}

	/// <summary>
	/// The enemy group is |own group − 1|: group 0 gives 1, group 1 gives 0, and group 2 gives 1.
	/// </summary>
	protected void InitKillNum()
	{
		int num = BattlePlayer.self.basic.group;
		this.playerKillGroup.BindGroup(num);
		num--;
		if (num < 0)
		{
			num = -num;
		}
		this.enemyKillGroup.BindGroup(num);
	}

	private void OnBattleItemUse(GameEventType e, params object[] args)
	{
		this.InitBattleItems();
	}

	/// <summary>
	/// Runs once. The module and crew handlers are subscribed last, after input is open and the
	/// player data snapshot is taken.
	/// </summary>
	public void InitOnBattleStart()
	{
		if (!this.initedOnStart)
		{
			this.initedOnStart = true;
			this.CheakPlayerTankType();
			this.OpenInput();
			this.SetCurrentPlayerData();
			this.ShowLookItemEffect();
			if (this.hide.gameObject)
			{
				this.hide.SetActive(true);
			}
			this.InitModel();
			this.InitPilot();
		}
	}

	public void CustomJoystick()
	{
		UIBattleSettingTarget[] componentsInChildren = base.GetComponentsInChildren<UIBattleSettingTarget>();
		UICustomJoystick.LoadFromGamePrefab(componentsInChildren);
	}

	public static List<Struct.BattleItem> GetPlayerBattleItems()
	{
		if (SysEnv.firstBattleGuide)
		{
			return BattleGuide.battleItems;
		}
		return BattlePlayer.self.pro.items;
	}

	/// <summary>
	/// Resets every slot, splits the player's items by table Type, and fills them. An item id of 0
	/// or less leaves a blank but visible usable slot and a hidden look slot. It reruns on each
	/// item-use response, which rebinds the click handlers.
	/// </summary>
	public void InitBattleItems()
	{
		for (int i = 0; i < 3; i++)
		{
			this.battleItems[i].cdLabel.alpha = 0f;
			this.battleItems[i].cd.alpha = 0f;
			this.battleItems[i].icon.alpha = 0f;
		}
		for (int j = 3; j < 6; j++)
		{
			this.battleItems[j].gameObject.SetActive(false);
		}
		this.itemUse.Clear();
		this.itemLook.Clear();
		foreach (Struct.BattleItem battleItem in UIBattle.GetPlayerBattleItems())
		{
			Table.BattleItem battleItem2 = Table.BattleItem.Get((uint)battleItem.itemid);
			if (battleItem2.Type == 1)
			{
				this.itemUse.Add(battleItem);
			}
			else if (battleItem2.Type == 2)
			{
				this.itemLook.Add(battleItem);
			}
		}
		foreach (Struct.BattleItem battleItem3 in this.itemUse)
		{
			if (battleItem3.itemid > 0)
			{
				this.battleItems[battleItem3.pos].icon.alpha = 1f;
				this.battleItems[battleItem3.pos].gameObject.SetActive(true);
				Table.BattleItem battleItem4 = Table.BattleItem.Get((uint)battleItem3.itemid);
				this.battleItems[battleItem3.pos].icon.spriteName = battleItem4.Icon;
				this.battleItems[battleItem3.pos].id = battleItem3.itemid;
				UIEventListener.Get(this.battleItems[battleItem3.pos].gameObject).onClick = new UIEventListener.VoidDelegate(this.OnUseBattleItem);
			}
			else
			{
				this.battleItems[battleItem3.pos].icon.alpha = 0f;
				this.battleItems[battleItem3.pos].cd.alpha = 0f;
				this.battleItems[battleItem3.pos].cdLabel.alpha = 0f;
				this.battleItems[battleItem3.pos].gameObject.SetActive(true);
			}
		}
		foreach (Struct.BattleItem battleItem5 in this.itemLook)
		{
			if (battleItem5.itemid > 0)
			{
				this.battleItems[battleItem5.pos + 3].icon.gameObject.SetActive(true);
				this.battleItems[battleItem5.pos + 3].gameObject.SetActive(true);
				Table.BattleItem battleItem6 = Table.BattleItem.Get((uint)battleItem5.itemid);
				this.battleItems[battleItem5.pos + 3].icon.spriteName = battleItem6.Icon;
			}
			else
			{
				this.battleItems[battleItem5.pos + 3].icon.gameObject.SetActive(false);
				this.battleItems[battleItem5.pos + 3].gameObject.SetActive(false);
			}
		}
		this.battleItemGrid.Reposition();
		this.battleLookItemGrid.Reposition();
	}

	/// <summary>
	/// Plays the look-item intro tweens once if there are look items; otherwise it hides the look
	/// grid.
	/// </summary>
	private void ShowLookItemEffect()
	{
		if (!this.isShowLookEffect)
		{
			this.isShowLookEffect = true;
			if (this.itemLook.Count > 0)
			{
				this.battleLookItemGrid.gameObject.SetActive(true);
				foreach (UITweener uitweener in this.tweens)
				{
					uitweener.enabled = true;
					uitweener.PlayForward();
					uitweener.ResetToBeginning();
				}
			}
			else
			{
				this.battleLookItemGrid.gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// An item's cd is an end time on the server clock. On first sight, lastTime is set to the time
	/// left minus the item's normal CD, which is any extra wait; it counts down with real elapsed
	/// time and only a number is shown. After that, the fill shows the time left over CD. For
	/// example, 50 left with CD 30 gives 20 of label-only countdown, then the fill starts at 30/30.
	/// </summary>
	private void UpdateBattleItemCD()
	{
		foreach (Struct.BattleItem battleItem in this.itemUse)
		{
			if (battleItem.itemid > 0)
			{
				if (!this.battleItems[battleItem.pos].gameObject.activeSelf)
				{
					this.battleItems[battleItem.pos].gameObject.SetActive(true);
				}
				if (battleItem.cd > (long)((ulong)SysEnv.logicSrvTime))
				{
					if (!this.showed.ContainsKey(battleItem.itemid))
					{
						BattleItem battleItem2 = new BattleItem();
						battleItem2.showed = false;
						battleItem2.id = battleItem.itemid;
						battleItem2.data = Table.BattleItem.Get((uint)battleItem.itemid);
						if (battleItem.cd - (long)((ulong)SysEnv.logicSrvTime) - (long)((ulong)battleItem2.data.CD) > 0L)
						{
							battleItem2.lastTime = (float)(battleItem.cd - (long)((ulong)SysEnv.logicSrvTime) - (long)((ulong)battleItem2.data.CD));
						}
						else
						{
							battleItem2.lastTime = 0f;
						}
						battleItem2.info = battleItem;
						this.showed.Add(battleItem.itemid, battleItem2);
					}
					else
					{
						BattleItem battleItem3 = this.showed[battleItem.itemid];
						if (battleItem3.lastTime == 0f)
						{
							this.battleItems[battleItem3.info.pos].cd.alpha = 1f;
							this.battleItems[battleItem3.info.pos].cdLabel.alpha = 1f;
							this.battleItems[battleItem3.info.pos].cd.fillAmount = (float)(battleItem3.info.cd - (long)((ulong)SysEnv.logicSrvTime)) / (float)battleItem3.data.CD;
							// The label shows the raw difference in server-clock units.
							this.battleItems[battleItem3.info.pos].cdLabel.text = (battleItem3.info.cd - SysEnv.logicSrvTime).ToString();
						}
						else
						{
							// The elapsed time is measured against lastUpdateTime before
							// LateUpdate advances it, which is about 0.5 s per tick.
							battleItem3.lastTime -= Time.time - this.lastUpdateTime;
							if (battleItem3.lastTime <= 0f)
							{
								battleItem3.lastTime = 0f;
							}
							if (battleItem3.lastTime < 1f)
							{
								this.battleItems[battleItem3.info.pos].cdLabel.text = "0";
							}
							else
							{
								this.battleItems[battleItem3.info.pos].cdLabel.text = string.Format("{0}", (int)battleItem3.lastTime);
							}
							this.battleItems[battleItem3.info.pos].cd.alpha = 0f;
							this.battleItems[battleItem3.info.pos].cdLabel.alpha = 1f;
						}
					}
				}
				else
				{
					this.battleItems[battleItem.pos].cd.fillAmount = 0f;
					this.battleItems[battleItem.pos].cdLabel.text = string.Empty;
					if (battleItem.cd != 0)
					{
						this.ShowOKEffect(battleItem);
					}
				}
			}
		}
	}

	private void ShowOKEffect(Struct.BattleItem k)
	{
	}

	/// <summary>
	/// Finds the clicked slot's index and uses it as the item pos. The guide battle forwards the
	/// click to BattleGuide. Otherwise a use request is sent only when the item's cooldown has
	/// passed, and the server's response rebuilds the slots through OnBattleItemUse.
	/// </summary>
	private void OnUseBattleItem(GameObject go)
	{
		int index = -1;
		for (int i = 0; i < this.battleItems.Length; i++)
		{
			if (this.battleItems[i].gameObject == go)
			{
				index = i;
			}
		}
		if (index != -1)
		{
			if (SysEnv.firstBattleGuide)
			{
				BattleGuide.OnUseBattleItem(index);
			}
			else
			{
				bool flag = true;
				Struct.BattleItem battleItem = BattlePlayer.self.pro.items.Find((Struct.BattleItem i) => i.pos == index);
				if (battleItem.cd - (long)((ulong)SysEnv.logicSrvTime) > 0L)
				{
					flag = false;
				}
				if (flag)
				{
					BattleUseItemReq battleUseItemReq = new BattleUseItemReq();
					battleUseItemReq.instanceID = BattleServerInfoHandle._instanceID;
					battleUseItemReq.itemid = battleItem.itemid;
					Common.SendNewProto(battleUseItemReq, true, false, 254u);
				}
			}
		}
	}

	/// <summary>
	/// Snapshots experience and level at battle start for comparison after the battle.
	/// </summary>
	private void SetCurrentPlayerData()
	{
		LevelManagerBase.instance.beforeBattlePlayerData.exp = Player.instance.exp;
		LevelManagerBase.instance.beforeBattlePlayerData.level = Player.instance.level;
	}

	public void SetEverydayPveValue(uint parameter)
	{
	}

	private void OpenInput()
	{
		InGameInput.Open();
	}

	private void InitMainSetting()
	{
		UIEventListener.Get(this.go_setingBtn.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClickSetting);
	}

	private void OnClickSetting(GameObject go)
	{
		this.Activate(false);
		UIBattleSetting.instance.Activate(true);
	}

	/// <summary>
	/// Hides the HUD through panel alpha rather than deactivation, so LateUpdate keeps running;
	/// aiming is toggled along with it.
	/// </summary>
	public void Activate(bool b)
	{
		if (b)
		{
			base.GetComponent<UIPanel>().alpha = 1f;
		}
		else
		{
			base.GetComponent<UIPanel>().alpha = 0f;
		}
		UIAiming.Instance().enabled = b;
	}

	private void InitQuickCommand()
	{
	}

	private void InitVariates()
	{
		UIBattle.instance = this;
		base.enabled = true;
	}

	/// <summary>
	/// Creates an empty "tankHPRoot" object on the UI layer under the UI camera.
	/// </summary>
	private void InitRootPanelForTankUIs()
	{
		GameObject gameObject = new GameObject("tankHPRoot");
		gameObject.layer = LayerMask.NameToLayer("UI");
		Common.AddToParent(gameObject.transform, SystemLoader.uiCamera.transform);
	}

	private void InitSubManagers()
	{
		this.eventManager = new UIEventManager();
	}

	/// <summary>
	/// Routes battle events, hooks the battle timer to RefreshTimeLabel, shows the kill labels,
	/// wires the score button and subscribes to ping updates when a battle socket exists.
	/// </summary>
	private void AddEventListener()
	{
		this.OnRegBattleEvent();
		LevelManagerBase.instance.RegisterBattleTimeTickDelegate(new LevelManagerBase.OnBattleTimeTickDelegate(this.RefreshTimeLabel));
		this.Label_EnemySideKill.gameObject.SetActive(true);
		this.Label_OwnSideKill.gameObject.SetActive(true);
		this.go_openRecord.SetActive(true);
		UIEventListener uieventListener = UIEventListener.Get(this.go_openRecord);
		if (UIBattle.ccr == null)
		{
			UIBattle.ccr = new UIEventListener.VoidDelegate(delegate(GameObject go)
			{
				PVP_NetHandler.SendBattleScore();
			});
		}
		uieventListener.onClick = UIBattle.ccr;
		if (null != SocketFactory.battleSocket)
		{
			SocketFactory.battleSocket.onPingCallBack1 += new SocketManager.OnPingCallBack1(this.updatePing);
		}
	}

	private void CheakNewerLevel()
	{
		this.go_top.SetActive(true);
	}

	private void InitSettingOnAwake()
	{
		this.fire = this.go_fire_joystick.transform.localPosition;
		this.move = this.go_move_joystick.transform.localPosition;
	}

	/// <summary>
	/// Loads a UITank, replaces any UI the tank already has, and attaches the new one. It logs and
	/// returns on a missing prefab, a missing component or a missing HUD instance.
	/// </summary>
	public static void CreateTankUI(TankBase _tb)
	{
		GameObject gameObject = UIManager.Instance.CreateUI("UI/UITank", false);
		if (!gameObject)
		{
			Util.LogError("请检查UI/UITank,创建失败");
			return;
		}
		UITank component = gameObject.GetComponent<UITank>();
		if (!component)
		{
			Util.LogError("请检查UI/UITank,创建之后获取UITank脚本失败");
			return;
		}
		if (!UIBattle.instance)
		{
			Util.LogError("UIBattle尚未创建");
			return;
		}
		if (_tb.tankUI != null)
		{
			_tb.DestroyUI();
		}
		_tb.SetUI(component);
	}

	/// <summary>
	/// The snipe button is shown and wired only once the local tank and its data exist.
	/// </summary>
	private void CheakPlayerTankType()
	{
		if (!TankPlayer.instance)
		{
			return;
		}
		if (TankPlayer.instance.data == null)
		{
			return;
		}
		this.Go_BtnSnipe.SetActive(true);
		UIEventListener.Get(this.Go_BtnSnipe).onClick = new UIEventListener.VoidDelegate(this.OnSnipe);
	}

	/// <summary>
	/// Starts the bar green and fills it from the local tank's current HP.
	/// </summary>
	private void SetHpOnAwake()
	{
		this.hp.color = Color.green;
		this.currentHPColor = Color.green;
		if (TankPlayer.instance)
		{
			this.SetHP(TankPlayer.instance.GetHealth(), TankPlayer.instance.currentHP, TankPlayer.instance.maxHP);
		}
	}

	/// <summary>
	/// Friends are sorted ascending with FriendSort, so dead players come first. Enemies are sorted
	/// the same way and reversed, so the living come first with the highest type and id leading.
	/// Grid children are reused and extras instantiated from go_tankType; unused children are
	/// hidden. Types 1 to 3 pick the LT, MT and HT sprites, and other types keep the old sprite. A
	/// teammate in the local player's non-zero team is orange, other friends green, enemies red,
	/// and the dead gray.
	/// </summary>
	public void SortTopHeadUI()
	{
		this.friend.Sort(new Comparison<BattleRoomPlayerInfo>(this.FriendSort));
		this.enemy.Sort(new Comparison<BattleRoomPlayerInfo>(this.FriendSort));
		this.enemy.Reverse();
		List<Transform> childList = this.grid_myTankIconGrid.GetChildList();
		for (int i = 0; i < this.friend.Count; i++)
		{
			UISprite uisprite = null;
			if (i >= childList.Count)
			{
				GameObject gameObject = Common.Instantiate<GameObject>(this.go_tankType);
				gameObject.SetActive(true);
				uisprite = gameObject.GetComponent<UISprite>();
				Common.AddToParent(gameObject.transform, this.grid_myTankIconGrid.transform);
			}
			else
			{
				uisprite = childList[i].GetComponent<UISprite>();
			}
			uisprite.alpha = 1f;
			Table.Tank tank = Table.Tank.Get((uint)this.friend[i].tankID);
			switch (tank.Type)
			{
			case 1:
				uisprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_LT);
				break;
			case 2:
				uisprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_MT);
				break;
			case 3:
				uisprite.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_HT);
				break;
			}
			if (BattlePlayer.self.basic.team != 0 && this.friend[i].team == BattlePlayer.self.basic.team)
			{
				uisprite.color = new Color32(220, 113, 34, byte.MaxValue);
			}
			else
			{
				uisprite.color = Color.green;
			}
			if (!this.playerTankIconDic.ContainsKey((uint)this.friend[i].userid))
			{
				this.playerTankIconDic.Add((uint)this.friend[i].userid, uisprite);
			}
			else
			{
				this.playerTankIconDic[(uint)this.friend[i].userid] = uisprite;
			}
			TankBase playerTank = BattlePlayerManager.GetPlayer((uint)this.friend[i].userid).playerTank;
			if (!playerTank.IsAlive())
			{
				this.playerTankIconDic[(uint)this.friend[i].userid].color = Color.gray;
			}
		}
		for (int j = this.friend.Count; j < childList.Count; j++)
		{
			childList[j].gameObject.SetActive(false);
		}
		List<Transform> childList2 = this.grid_enemyTankIconGrid.GetChildList();
		for (int k = 0; k < this.enemy.Count; k++)
		{
			UISprite uisprite2 = null;
			if (k >= childList2.Count)
			{
				GameObject gameObject2 = Common.Instantiate<GameObject>(this.go_tankType);
				gameObject2.SetActive(true);
				uisprite2 = gameObject2.GetComponent<UISprite>();
				Common.AddToParent(gameObject2.transform, this.grid_enemyTankIconGrid.transform);
			}
			else
			{
				uisprite2 = childList2[k].GetComponent<UISprite>();
			}
			uisprite2.alpha = 1f;
			Table.Tank tank2 = Table.Tank.Get((uint)this.enemy[k].tankID);
			switch (tank2.Type)
			{
			case 1:
				uisprite2.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_LT);
				break;
			case 2:
				uisprite2.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_MT);
				break;
			case 3:
				uisprite2.spriteName = SpriteNameHelper.GetSpriteName(SpriteKey.tankType_HT);
				break;
			}
			uisprite2.color = Color.red;
			if (!this.playerTankIconDic.ContainsKey((uint)this.enemy[k].userid))
			{
				this.playerTankIconDic.Add((uint)this.enemy[k].userid, uisprite2);
			}
			else
			{
				this.playerTankIconDic[(uint)this.enemy[k].userid] = uisprite2;
			}
			TankBase playerTank2 = BattlePlayerManager.GetPlayer((uint)this.enemy[k].userid).playerTank;
			if (!playerTank2.IsAlive())
			{
				this.playerTankIconDic[(uint)this.enemy[k].userid].color = Color.gray;
			}
		}
		for (int l = this.enemy.Count; l < childList2.Count; l++)
		{
			childList2[l].gameObject.SetActive(false);
		}
		this.grid_myTankIconGrid.Reposition();
		this.grid_enemyTankIconGrid.Reposition();
	}

	/// <summary>
	/// Splits the other players by group relative to the local player, then builds the icons.
	/// </summary>
	private void InitTankType()
	{
		this.playerTankIconDic = new Dictionary<uint, UISprite>();
		this.friend.Clear();
		this.enemy.Clear();
		foreach (Struct.BattleRoomPlayerInfo battleRoomPlayerInfo in BattleServerInfoHandle.battleInfos.otherPlayerInfos)
		{
			if (battleRoomPlayerInfo.group == BattlePlayer.self.basic.group)
			{
				this.friend.Add(battleRoomPlayerInfo);
			}
			else
			{
				this.enemy.Add(battleRoomPlayerInfo);
			}
		}
		this.SortTopHeadUI();
	}

	/// <summary>
	/// When both are alive, orders by tank Type and then by tank ID. Otherwise the dead one comes
	/// first, and two dead tanks fall back to ID order.
	/// </summary>
	private int FriendSort(BattleRoomPlayerInfo l, BattleRoomPlayerInfo r)
	{
		Table.Tank tank = Table.Tank.Get((uint)l.tankID);
		Table.Tank tank2 = Table.Tank.Get((uint)r.tankID);
		TankBase playerTank = BattlePlayerManager.GetPlayer((uint)l.userid).playerTank;
		TankBase playerTank2 = BattlePlayerManager.GetPlayer((uint)r.userid).playerTank;
		if (playerTank.IsAlive() && playerTank2.IsAlive())
		{
			if (tank.Type < tank2.Type)
			{
				return -1;
			}
			if (tank.Type > tank2.Type)
			{
				return 1;
			}
			if (tank.ID > tank2.ID)
			{
				return 1;
			}
			if (tank.ID < tank2.ID)
			{
				return -1;
			}
			return 0;
		}
		else
		{
			if (!playerTank.IsAlive() && playerTank2.IsAlive())
			{
				return -1;
			}
			if (playerTank.IsAlive() && !playerTank2.IsAlive())
			{
				return 1;
			}
			if (tank.ID > tank2.ID)
			{
				return 1;
			}
			if (tank.ID < tank2.ID)
			{
				return -1;
			}
			return 0;
		}
	}

	/// <summary>
	/// Resets only the labels; the kill counter fields keep their values.
	/// </summary>
	private void ClearKillScoreAndTime()
	{
		this.Label_OwnSideKill.text = "0";
		this.Label_EnemySideKill.text = "0";
		this.Label_Time.text = string.Empty;
	}

	public void ShowReverseUI(bool _show)
	{
		if (_show)
		{
			this.go_Reverse.alpha = 1f;
		}
		else
		{
			this.go_Reverse.alpha = 0f;
		}
	}

	/// <summary>
	/// t is the seconds remaining. At 30 s or less, it tints and blinks the background once, then
	/// replays the time tween each time the whole second drops. Above 30 s, it restores the
	/// grey-blue background and resets lasttime to 600. _SetTimebgColorRed is not cleared here, so
	/// the red tint is applied only on the first drop below 30 s.
	/// </summary>
	private void RefreshTimeLabel(float t)
	{
		this.Label_Time.text = Common.GetFormatedTimeBySeconds((int)t);
		if (t <= 30f)
		{
			if (!this._SetTimebgColorRed && this.m_TimeBg != null)
			{
				this.m_TimeBg.color = Color.red;
				TweenAlpha component = this.m_TimeBg.GetComponent<TweenAlpha>();
				if (component != null)
				{
					component.enabled = true;
					this._SetTimebgColorRed = true;
				}
			}
			if (this.lasttime > (int)t)
			{
				this.timePlayTween.resetOnPlay = true;
				this.timePlayTween.Play(true);
				this.lasttime = (int)t;
			}
		}
		else if (this.m_TimeBg != null)
		{
			this.timePlayTween.resetOnPlay = true;
			this.lasttime = 600;
			this.m_TimeBg.color = new Color(0.22352941f, 0.25490198f, 0.29803923f);
			TweenAlpha component2 = this.m_TimeBg.GetComponent<TweenAlpha>();
			if (component2 != null)
			{
				component2.enabled = false;
			}
		}
	}

	private void OnCloseGuide(GameObject go)
	{
	}

	/// <summary>
	/// Raises the guide event during the first guide battle, then always switches aiming to snipe
	/// mode.
	/// </summary>
	private void OnSnipe(GameObject go)
	{
		if (SysEnv.firstBattleGuide)
		{
			Singleton<DortaLix.EventManager>.Instance.FireEvent(GameEventType.Guide_Snipe, new object[0]);
		}
		UIBattleGuideSimple.FireEvent(GameEventType.PlayerControl_Snipe, new object[0]);
		UIAiming.Instance().SetSnipeMode();
	}

	public void SetPilotSpSkillState(bool onSpskill, float time)
	{
	}

	/// <summary>
	/// Called once per 0.5 s tick. From 6, it shows "3" and drops to 5, shows "2" at 4 and "1" at
	/// 2, and at 0 clears the label and re-enables the button. That makes six ticks, or 3 s.
	/// </summary>
	private void UpdateMessageCD()
	{
		if (this.lastQuickSendTime == 0)
		{
			return;
		}
		if (this.lastQuickSendTime == 6)
		{
			this.quickMessageBtn.GetComponent<UISprite>().color = Color.gray;
			this.quickMessageBtn.GetComponent<BoxCollider>().enabled = false;
			this.quickMessageLabel.text = "3";
		}
		this.lastQuickSendTime--;
		if (this.lastQuickSendTime == 0)
		{
			this.quickMessageLabel.text = string.Empty;
			this.quickMessageBtn.GetComponent<BoxCollider>().enabled = true;
			this.quickMessageBtn.GetComponent<UISprite>().color = Color.white;
		}
		else if (this.lastQuickSendTime % 2 == 0)
		{
			this.quickMessageLabel.text = (this.lastQuickSendTime / 2).ToString();
		}
	}

	/// <summary>
	/// Per-frame work runs every frame; sorting and countdowns run at most once per 0.5 s, with
	/// lastUpdateTime advanced after them.
	/// </summary>
	private void LateUpdate()
	{
		this.UpdateSpeed();
		if (Time.time - this.lastUpdateTime > 0.5f)
		{
			this.SortTankUI();
			this.UpdateBattleItemCD();
			this.UpdateMessageCD();
			this.UpdateTankModuleCD();
			this.lastUpdateTime = Time.time;
		}
		// A factor of deltaTime × 4 eases the bar toward its target colour over a fraction of a
		// second.
		this.hp.color = Color.Lerp(this.hp.color, this.currentHPColor, Time.deltaTime * 4f);
		if (this.hpke.alpha > 0f)
		{
			// Fading at 0.5 alpha per second clears a full trail in 2 s.
			this.hpke.alpha -= Time.deltaTime * 0.5f;
			if (this.hpke.alpha < 0f)
			{
				this.hpke.alpha = 0f;
			}
		}
		if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1))
		{
			this.OnCloseGuide(null);
		}
		this.UpdateCD();
		this.UpdateIndicators();
		this.UpdateFlagPos();
	}

	/// <summary>
	/// Runs on every other frame. Flags in front of the camera, with a positive dot against its
	/// forward vector, are shown at their projected UI position; flags behind it are hidden.
	/// </summary>
	private void UpdateFlagPos()
	{
		if (Camera.main != null && Time.frameCount % 2 == 0)
		{
			Vector3 position = Camera.main.transform.position;
			Vector3 forward = Camera.main.transform.forward;
			for (int i = 0; i < LevelManagerBase.instance.flags.Count; i++)
			{
				LevelManagerBase.SceneFlag sceneFlag = LevelManagerBase.instance.flags[i];
				if (Vector3.Dot(sceneFlag.uiWorldPos - position, forward) > 0f)
				{
					this.flagIcons[i].alpha = 1f;
					this.flagIcons[i].transform.position = Common.TransformWorldToUIPos(sceneFlag.uiWorldPos, Vector3.zero);
				}
				else
				{
					this.flagIcons[i].alpha = 0f;
				}
			}
		}
	}

	/// <summary>
	/// Gathers living enemies the local tank can see and, for each one that is visible but off
	/// screen, places an arrow 150 units out along its UI direction. The d_000 dummy is turned to
	/// the camera's rotation so the target's local x tells which side it is on and picks the
	/// arrow's rotation. Scale is 100 / distance clamped to 0.6–1.2: 50 gives 1.2, 125 gives 0.8,
	/// and 200 gives 0.6. While the player is dead, this method only ever lowers the root's alpha.
	/// </summary>
	private void UpdateIndicators()
	{
		if (TankPlayer.instance != null)
		{
			Camera main = Camera.main;
			if (TankPlayer.instance.IsAlive())
			{
				this.indicatorList.Clear();
				List<BattlePlayer> canSeeList = TankPlayer.instance.view.canSeeList;
				for (int i = 0; i < canSeeList.Count; i++)
				{
					TankBase playerTank = canSeeList[i].playerTank;
					if (playerTank.IsAlive() && playerTank.GetGroup() != TankPlayer.instance.GetGroup())
					{
						this.indicatorList.Add(playerTank);
					}
				}
				Transform dummy = TankPlayer.instance.GetDummy("d_000");
				dummy.rotation = main.transform.rotation;
				for (int j = 0; j < this.indicatorList.Count; j++)
				{
					TankBase tankBase = this.indicatorList[j];
					if (tankBase.IsVisible() && tankBase.tankUI.isOffScreen)
					{
						this.indicatorSprites[j].alpha = 1f;
						Vector3 vector = tankBase.tankUI.targetPos.normalized * 150f;
						this.indicatorSprites[j].transform.localPosition = vector;
						Vector3 vector2 = dummy.InverseTransformPoint(tankBase.transform.position);
						Vector3 eulerAngles = this.indicatorSprites[j].transform.eulerAngles;
						float num = Vector3.Angle(Vector3.up, vector);
						if (vector2.x > 0f)
						{
							eulerAngles.z = 90f - num;
						}
						else
						{
							eulerAngles.z = 90f + num;
						}
						this.indicatorSprites[j].transform.eulerAngles = eulerAngles;
						float d = Mathf.Clamp(100f / vector2.magnitude, 0.6f, 1.2f);
						this.indicatorSprites[j].transform.localScale = Vector3.one * d;
					}
					else
					{
						this.indicatorSprites[j].alpha = 0f;
					}
				}
				for (int k = this.indicatorList.Count; k < 7; k++)
				{
					this.indicatorSprites[k].alpha = 0f;
				}
			}
			else
			{
				this.indicatorRoot.alpha = 0f;
			}
		}
	}

	/// <summary>
	/// Weapon 0's cooldown percent drives the fire-button fill, and the button is re-enabled once
	/// the cooldown reaches zero. With no cooldown and an empty burst, the burst reloads with the
	/// smaller of the bullets left and LoadBulletNum: 12 bullets with a load of 5 gives 5, and 3
	/// bullets gives 3.
	/// </summary>
	private void UpdateCD()
	{
		if (TankPlayer.instance != null)
		{
			float cdpercent = TankPlayer.instance.GetWeapon(0).GetCDPercent();
			this.UpdateBulletNum(TankPlayer.instance.GetWeapon(0) as ATurret);
			this.fireCD.GetComponent<UISprite>().fillAmount = cdpercent;
			if (cdpercent <= 0f && this.Btn_Fire && !this.Btn_Fire.isEnabled)
			{
				this.Btn_Fire.isEnabled = true;
			}
			if (cdpercent == 0f)
			{
				NormalTurret normalTurret = TankPlayer.instance.GetWeapon(0) as NormalTurret;
				if (normalTurret.isRunningFire && normalTurret.runningLoad == 0)
				{
					int num = (TankPlayer.instance.bullets[TankPlayer.instance.currentBulletType] >= (int)TankPlayer.instance.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletNum)) ? ((int)TankPlayer.instance.dataManager.GetRuntimeAttr(TankAttrEnum.TANK_PRO_LoadBulletNum)) : TankPlayer.instance.bullets[TankPlayer.instance.currentBulletType];
					normalTurret.runningLoad = num;
				}
			}
		}
	}

	/// <summary>
	/// Removes the same handlers that registration added and clears the static instance.
	/// </summary>
	private void OnDestroy()
	{
		this.UnRegEvents();
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.BattleItemUseRsp, new EventHandleDelegate(this.OnBattleItemUse));
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.PlayerBulletTypeChange, new EventHandleDelegate(this.OnRecvBulletTypeChange));
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.PlayerBulletUpdate, new EventHandleDelegate(this.OnRecvBulletTypeChange));
		this.chatInput.onSubmit.Remove(this.onSubmit);
		Proto.delegate_BattleTankModuleRsp -= new Proto.Delegate_BattleTankModuleRsp(this.OnRecvTankModule);
		Proto.delegate_BattleTankPilotRsp -= new Proto.Delegate_BattleTankPilotRsp(this.OnRecvPilotModule);
		UIBattle.instance = null;
	}

	public void updatePing(int ping)
	{
		if (this.ping != null)
		{
			this.ping.text = string.Format("ping {0}", ping);
		}
	}

	/// <summary>
	/// Reacts only when the local player is the target: it shows the dirt overlay and spawns a
	/// damage indicator asynchronously, passing it the attacker, damage, shot type and bullet type.
	/// </summary>
	public void ShowHitInfo(uint attacker, uint target, int damage, byte shootType, byte bulletType)
	{
		if (TankPlayer.instance == null)
		{
			return;
		}
		bool flag = false;
		uint id = 0u;
		uint playerID = TankPlayer.instance.GetPlayerID();
		if (attacker == playerID)
		{
			id = target;
		}
		if (target == playerID)
		{
			id = playerID;
			flag = true;
		}
		if (flag)
		{
			UIBattleDirt.instance.ShowDirt();
			SystemLoader.Instance.StartCoroutine(PoolObjectManager.SpawnUIAsync("UI/HurtUI/UIDamage_Hit", Vector3.zero, Quaternion.identity, 1, 10, delegate(GameObject arrowDir)
			{
				if (arrowDir != null)
					arrowDir.GetComponent<UIDamageIndicator>().SetAttacker(attacker, damage, shootType, bulletType);
			}, 2f, true));
		}
	}

	/// <summary>
	/// Routes player death and revive, custom joystick, battle time and battle start events to the
	/// UI event manager.
	/// </summary>
	public void OnRegBattleEvent()
	{
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.PlayerDead, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.PlayerRevive, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.GameSetting_CustomJoystick, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.BattleTime, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.Reg(GameEventType.BattleStart, new EventHandleDelegate(this.eventManager.OnEvent));
	}

	private void UnRegEvents()
	{
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.PlayerDead, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.PlayerRevive, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.BattleTime, new EventHandleDelegate(this.eventManager.OnEvent));
		Singleton<DortaLix.EventManager>.Instance.UnReg(GameEventType.BattleStart, new EventHandleDelegate(this.eventManager.OnEvent));
	}

	public void ShowBattleEndTips()
	{
		this.battleEndTips.gameObject.SetActive(true);
	}

	/// <summary>
	/// Panel layouts for MoveAction; the values start at 1.
	/// </summary>
	private enum State
	{
		Ok = 1,
		TankBroken,
		PilotBroken,
		AllBroken
	}

	public enum FlagType
	{
		None,
		Enemy,
		Friend
	}

	/// <summary>
	/// Countdown state for one usable item in UpdateBattleItemCD. lastTime holds the extra wait
	/// still to run down, and info is the item entry as it was first seen cooling down.
	/// </summary>
	public class BattleItem
	{
		public bool showed;

		public int id;

		public Table.BattleItem data;

		public float lastTime;

		public Struct.BattleItem info;
	}
}

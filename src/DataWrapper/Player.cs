using System.Collections.Generic;
using System.Globalization;
using Message;
using Struct;
namespace DataWrapper
{
	/// <summary>
	/// The lobby's data root: the account, the currencies, the garage and the per-tank loadouts.
	/// UIStart makes it (through DataProxy) before login; the login replies and the net handlers
	/// fill it: SafeLogin (PlayerDetailInfoRsp), UserTankListHandle (TankDetailInfoListRsp,
	/// TankInfoUpdateRsp), UserTeamGroupHandle (ChangeBattleTankRsp), UserTankEquipHandle,
	/// NewsNetHandle (ResourceChangeRsp), PlayerChangeHandle, BattleResultHandler and
	/// PlayerInfoNetHandle.
	/// </summary>
	public class Player
	{
		/// <summary>
		/// Bit positions of the lobby hints kept by SetState (what the garage screen offers).
		/// </summary>
		public enum State
		{
			newBuy = 1,
			buyParking = 2,
			sellTank = 3,
			hasGlobalExp = 4,
			addPilot = 5,
			enoughMoneyForGun = 6,
			enoughMoneyForTurret = 7
		}
		/// <summary>
		/// Null until UIStart makes the player; handlers that may run earlier check for that.
		/// </summary>
		public static Player instance;
		/// <summary>
		/// Battles started in this run of the game (LevelManagerBase counts them).
		/// </summary>
		public static int battleTimes;
		public string name;
		/// <summary>
		/// Account level and experience. No login reply carries them; they are only snapshot
		/// before a battle.
		/// </summary>
		public uint level;
		public uint exp;
		public uint goldNew;
		public uint coinNew;
		public uint globalexp;
		/// <summary>
		/// Shown in the currency bar. No reply of the protocol carries it.
		/// </summary>
		public uint energy;
		/// <summary>
		/// Garage slots the player has bought.
		/// </summary>
		public int parking;
		/// <summary>
		/// The account record of PlayerDetailInfoRsp; the training crew skill per vehicle class
		/// and the clan reward bits are kept up to date in it.
		/// </summary>
		public PlayerBaseInfo baseInfo = new PlayerBaseInfo();
		/// <summary>
		/// The last full tank list. Null until TankDetailInfoListRsp arrives. Its part lists
		/// (GunIDS ... BodyIDS) are the parts the player owns.
		/// </summary>
		public TankDetailInfoListRsp tankInfos;
		public List<PlayerTank> tanks = new List<PlayerTank>();
		public PlayerTank currentSelectedTank;
		/// <summary>
		/// The battle tank the server last confirmed; kept apart from currentSelectedTank, which
		/// is looked up again whenever the tank list is replaced.
		/// </summary>
		public int currentSelectedTankID;
		public PlayerBulletSetting bulletSetting = new PlayerBulletSetting();
		public PlayerBattleItems battleItems = new PlayerBattleItems();
		public PlayerTeamGroup teamGroup;
		public NewsMessage message = new NewsMessage();
		public bool _isNewMessage;
		/// <summary>
		/// The system welcome entry of the news list; null when there is none.
		/// </summary>
		public NewsModel welcome;
		public PlayerMail playerMail = new PlayerMail();
		public BattleResultModel battleResult = new BattleResultModel();
		public PlayerInfoModel playerInfo = new PlayerInfoModel();
		public TankResearchModel tankResearch = new TankResearchModel();
		private int _state;
		public Player()
		{
			this.teamGroup = new PlayerTeamGroup(this);
		}
		/// <summary>
		/// The shared premium account record (the same one DataProxy hands out).
		/// </summary>
		public PlayerVIP VIP
		{
			get
			{
				return DataProxy.Get<PlayerVIP>();
			}
		}
		/// <summary>
		/// Free garage slots: bought slots minus owned tanks, never below 0.
		/// </summary>
		public int remainParking
		{
			get
			{
				int remain = this.parking - this.tanks.Count;
				return (remain <= 0) ? 0 : remain;
			}
		}
		/// <summary>
		/// The highest tier (Table.Tank.Level) among the owned tanks; 0 with none.
		/// </summary>
		public uint currentMaxTankLevel
		{
			get
			{
				uint result = 0u;
				foreach (PlayerTank current in this.tanks)
				{
					uint lv = current.data.Level;
					if (lv > result)
					{
						result = lv;
					}
				}
				return result;
			}
		}
		/// <summary>
		/// A currency amount as the top bar shows it: plain digits, as the bar's own refresh
		/// writes them, so an animated change ends on the same text.
		/// </summary>
		public static string ValueFormat(uint value)
		{
			return value.ToString(CultureInfo.InvariantCulture);
		}
		/// <summary>
		/// Asks the server to make the tank the battle tank. The reply (ChangeBattleTankRsp) sets
		/// currentSelectedTank in UserTeamGroupHandle.
		/// </summary>
		public static void ChangSelectBattleTank(int tankId)
		{
			ChangeBattleTankReq req = new ChangeBattleTankReq();
			req.id = tankId;
			Common.SendNewProto(req, true, false, 254u);
		}
		public void SetState(Player.State st, bool b)
		{
			if (b)
			{
				this._state |= 1 << (int)(st & (Player.State)31);
			}
			else
			{
				this._state &= ~(1 << (int)(st & (Player.State)31));
			}
		}
		/// <summary>
		/// Replaces the whole garage with the list's tanks (and their loadouts, which PlayerTank
		/// writes into bulletSetting and battleItems) and looks the battle tank up again.
		/// </summary>
		public void SetTank(TankDetailInfoListRsp p)
		{
			this.tanks.Clear();
			this.bulletSetting.infos.Clear();
			this.battleItems.battleItems.Clear();
			this.battleItems.costItems.Clear();
			this.battleItems.coatingItems.Clear();
			foreach (TankInfo current in p.Tanks)
			{
				this.tanks.Add(new PlayerTank(current));
			}
			this.currentSelectedTank = this.FindTank(this.currentSelectedTankID);
		}
		/// <summary>
		/// Adds a newly got tank, marked new. A tank already in the garage only takes the new
		/// info.
		/// </summary>
		public void AddTank(TankInfo info)
		{
			PlayerTank tank = this.FindTank(info.id);
			if (tank != null)
			{
				tank.SetInfo(info);
				return;
			}
			tank = new PlayerTank(info, true);
			this.tanks.Add(tank);
			if (this.currentSelectedTank == null && info.id == this.currentSelectedTankID)
			{
				this.currentSelectedTank = tank;
			}
		}
		/// <summary>
		/// The owned tank with this id, or null.
		/// </summary>
		public PlayerTank FindTank(int id)
		{
			foreach (PlayerTank current in this.tanks)
			{
				if (current.id == id)
				{
					return current;
				}
			}
			return null;
		}
		/// <summary>
		/// Elite tanks (every part researched and the next tank got, or a gold tank), in garage
		/// order. Their DevExp is the elite experience the crew training spends.
		/// </summary>
		public List<PlayerTank> GetEliteTanks()
		{
			List<PlayerTank> result = new List<PlayerTank>();
			foreach (PlayerTank current in this.tanks)
			{
				if (current.isElite())
				{
					result.Add(current);
				}
			}
			return result;
		}
		/// <summary>
		/// The DevExp of all elite tanks together.
		/// </summary>
		public int GetAllEliteExp()
		{
			int result = 0;
			foreach (PlayerTank current in this.GetEliteTanks())
			{
				result += current.detail.DevExp;
			}
			return result;
		}
		/// <summary>
		/// The owned gun with this id at its current level, or null when the player has not
		/// researched it (or no tank list has come yet).
		/// </summary>
		public PlayerTankEquipGun FindGun(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.GunIDS, id);
			return (info == null) ? null : new PlayerTankEquipGun(info.id, info.Level);
		}
		public PlayerTankEquipTurret FindTurret(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.TurretS, id);
			return (info == null) ? null : new PlayerTankEquipTurret(info.id, info.Level);
		}
		public PlayerTankEquipRadio FindRadio(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.RadioIDS, id);
			return (info == null) ? null : new PlayerTankEquipRadio(info.id, info.Level);
		}
		public PlayerTankEquipEngine FindEngine(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.EngineIDS, id);
			return (info == null) ? null : new PlayerTankEquipEngine(info.id, info.Level);
		}
		public PlayerTankEquipTrack FindTrack(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.TrackIDS, id);
			return (info == null) ? null : new PlayerTankEquipTrack(info.id, info.Level);
		}
		public PlayerTankEquipBody FindBody(int id)
		{
			IDLevel info = this.FindPart((this.tankInfos == null) ? null : this.tankInfos.BodyIDS, id);
			return (info == null) ? null : new PlayerTankEquipBody(info.id, info.Level);
		}
		private IDLevel FindPart(List<IDLevel> parts, int id)
		{
			if (parts == null)
			{
				return null;
			}
			foreach (IDLevel current in parts)
			{
				if (current.id == id)
				{
					return current;
				}
			}
			return null;
		}
	}
}

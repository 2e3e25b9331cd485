/*
 * Wraps one tank the player owns, or a placeholder known only by table id, joining the server's
 * TankInfo (detail) with its Table.Tank row (data). Fitted modules are looked up through
 * Player.instance, and crew proficiency scales stat values. DamageRate doubles as a repair
 * deadline measured against server time, which drives repair countdowns and whether the tank can
 * be used. SetInfo copies the tank's supply, bullet, material and coating settings into
 * Player.instance dictionaries keyed by tank id. Client-side flags such as elite status are packed
 * as bits in _state.
 */
using System;
using System.Collections.Generic;
using Struct;
using Table;
using UnityEngine;
namespace DataWrapper
{
	public class PlayerTank
	{
		/// <summary>
		/// Values of detail.State; 1 is a tank in battle (see isInBattle).
		/// </summary>
		public enum TankState
		{
			InBattleState = 1,
		}
		public float selectTime;
		protected float distance;
		private int _state;
		private bool _newBuy;
		public TankInfo detail;
		public bool m_isNew;
		private int treeSortId;
		public bool have = true;
		/// <summary>
		/// Threshold for CanUse: a DamageRate below this value counts as usable. SystemConfig sets it
		/// from Config/Parameters (DAMAGERATE) when it loads the config.
		/// </summary>
		public static int DAMAGERATE = 0;
		public static string[] LOMA = new string[]
		{
			"Ⅰ",
			"Ⅱ",
			"Ⅲ",
			"Ⅳ",
			"Ⅴ",
			"Ⅵ",
			"Ⅶ",
			"Ⅷ",
			"Ⅸ",
			"Ⅹ"
		};
		/// <summary>
		/// Both TankInfo constructors register the tank's item settings through SetInfo and add its
		/// crew; the table-id constructor does neither and marks the tank as not owned.
		/// </summary>
		public PlayerTank(TankInfo info)
		{
			SetInfo(info);
			CrewManager.AddCrew(info.id);
		}
		public PlayerTank(int dataID)
		{
			detail = new TankInfo();
			detail.id=dataID;
			have = false;
		}
		public PlayerTank(TankInfo info, bool isNew)
		{
			SetInfo(info);
			m_isNew = isNew;
			CrewManager.AddCrew(info.id);
		}
		/// <summary>
		/// Returns the index of the first zero slot, so 0 comes back both when slot 0 is empty and
		/// when no slot is empty.
		/// </summary>
		public int FindEmptyEquipSlot()
		{
			int result = 0;
			for (int i = 0; i < this.detail.equip.Count; i++)
			{
				if (this.detail.equip[i] == 0)
				{
					result = i;
					break;
				}
			}
			return result;
		}
		/// <summary>
		/// Returns the index in equips, not the id, of the first owned setting not fitted in any
		/// equip slot, or -1 if all are fitted.
		/// </summary>
		public int FindEquipSettingHaveAndNotEquiped()
		{
			int result = -1;
			for (int i = 0; i < this.detail.equips.Count; i++)
			{
				if (!this.isEquipedSettings(this.detail.equips[i]))
				{
					result = i;
					break;
				}
			}
			return result;
		}
		public bool isEquipedSettings(int id)
		{
			bool result = false;
			foreach (int current in this.detail.equip)
			{
				if (current == id)
				{
					result = true;
					break;
				}
			}
			return result;
		}
		public bool isHaveEquipSettings(int id)
		{
			bool result = false;
			foreach (int current in this.detail.equips)
			{
				if (current == id)
				{
					result = true;
					break;
				}
			}
			return result;
		}
		public float GetMainProperty(TankMainProp prop)
		{
			float prof = CrewManager.GetCrew(id).GetProficencyPercent();
			return GetMainProperty(prop, prof);
		}
		/// <summary>
		/// Proficiency below 0.75 takes pro50Effect, from 0.75 up to below 1 takes pro75Effect, and
		/// 1 or more adds nothing. Most stats turn a table percentage into a factor and multiply by
		/// 1 + effect: accuracy 80 with effect 0.1 gives 0.8 × 1.1 = 0.88. View uses the raw turret
		/// value times 1 − effect.
		/// </summary>
		public float GetMainProperty(TankMainProp prop, float prof)
		{
			float result = 0f;
			float num = 0f;
			if ((double)prof < 0.75)
			{
				num = CrewManager.pro50Effect;
			}
			else if ((double)prof < 1.0)
			{
				num = CrewManager.pro75Effect;
			}
			else
			{
				num = 0f;
			}
			switch (prop)
			{
			case TankMainProp.Accuracy:
				num = 1f + num;
				result = (float)this.gun.data.OneHundredAccuracy * 0.01f * num;
				break;
			case TankMainProp.RotateSpeed:
				num = 1f + num;
				result = (float)this.track.data.WheelSpeed * 0.01f * num;
				break;
			case TankMainProp.ShootSpeed:
				num = 1f + num;
				result = (float)this.gun.data.Rateire * 0.01f * num;
				break;
			case TankMainProp.View:
				num = 1f - num;
				result = (float)this.turret.data.View * num;
				break;
			case TankMainProp.AimTime:
				num = 1f + num;
				result = (float)this.gun.data.AimTime * 0.01f * num;
				break;
			}
			return result;
		}
		/// <summary>
		/// Gold tanks (GType 1) are always elite. Other tanks are elite only when every gun,
		/// engine, radio, track and turret in their lists is researched and a next tank is owned or
		/// unlocked. The result is also stored in the isElite bit.
		/// </summary>
		public bool isElite()
		{
			if (this.data.GType == 1u)
			{
				this.SetState(PlayerTank.State.isElite, true);
				return true;
			}
			bool flag = this.isGunAllResearched() && this.isEngineAllResearched() && this.isRadioAllResearched() && this.isTrackAllResearched() && this.isTurretAllResearched() && this.isOwnNextTank();
			this.SetState(PlayerTank.State.isElite, flag);
			return flag;
		}
		public bool isGoldTank()
		{
			return this.data.GType == 1u;
		}
		/// <summary>
		/// A tank with no successor counts as having its next tank; otherwise any successor found
		/// among owned tanks or unlocked ids is enough.
		/// </summary>
		private bool isOwnNextTank()
		{
			ushort[] nextTank = TankTree.GetNextTank(this.data.ID);
			if (nextTank.Length == 0)
			{
				return true;
			}
			for (int i = 0; i < nextTank.Length; i++)
			{
				TankTree tankTree = TankTree.Get(nextTank[i]);
				for (int j = 0; j < Player.instance.tanks.Count; j++)
				{
					if ((long)tankTree.TankID == Player.instance.tanks[j].id)
					{
						return true;
					}
				}
				for (int j = 0; j < UnLockTankHandler.unLockTankID.Count; j++)
				{
					if (UnLockTankHandler.unLockTankID[j] == tankTree.TankID)
					{
						return true;
					}
				}
			}
			return false;
		}
		public PlayerTankEquipGun defaultGun
		{
			get
			{
				// Table module ids are '|'-separated; the first id at level 1 is the default, and
				// int.Parse throws if it is not a number.
				string[] ids = this.data.GunID.Split(new char[]
				{
					'|'
				});
				return new PlayerTankEquipGun(int.Parse(ids[0]), 1);
			}
		}
		/// <summary>
		/// True only when every id in the list is found among the player's guns; the other
		/// AllResearched checks follow the same pattern.
		/// </summary>
		public bool isGunAllResearched()
		{
			string[] ids = this.data.GunID.Split(new char[]
			{
				'|'
			});
			bool flag = true;
			foreach (string current in ids)
			{
				if (Player.instance.FindGun(int.Parse(current)) == null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
			return true;
		}
		public PlayerTankEquipEngine defaultEngine
		{
			get
			{
				string[] ids = this.data.EngineID.Split(new char[]
				{
					'|'
				});
				return new PlayerTankEquipEngine(int.Parse(ids[0]), 1);
			}
		}
		public bool isEngineAllResearched()
		{
			string[] ids = this.data.EngineID.Split(new char[]
			{
				'|'
			});
			bool flag = true;
			foreach (string current in ids)
			{
				if (Player.instance.FindEngine(int.Parse(current)) == null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
			return true;
		}
		public PlayerTankEquipRadio defaultRadio
		{
			get
			{
				string[] ids = this.data.RadioID.Split(new char[]
				{
					'|'
				});
				return new PlayerTankEquipRadio(int.Parse(ids[0]), 1);
			}
		}
		public bool isRadioAllResearched()
		{
			string[] ids = this.data.RadioID.Split(new char[]
			{
				'|'
			});
			bool flag = true;
			foreach (string current in ids)
			{
				if (Player.instance.FindRadio(int.Parse(current)) == null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
			return true;
		}
		public PlayerTankEquipTrack defaultTrack
		{
			get
			{
				string[] ids = this.data.TrackID.Split(new char[]
				{
					'|'
				});
				return new PlayerTankEquipTrack(int.Parse(ids[0]), 1);
			}
		}
		public bool isTrackAllResearched()
		{
			string[] ids = this.data.TrackID.Split(new char[]
			{
				'|'
			});
			bool flag = true;
			foreach (string current in ids)
			{
				if (Player.instance.FindTrack(int.Parse(current)) == null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
			return true;
		}
		public PlayerTankEquipTurret defaultTurret
		{
			get
			{
				string[] ids = this.data.TurretID.Split(new char[]
				{
					'|'
				});
				return new PlayerTankEquipTurret(int.Parse(ids[0]), 1);
			}
		}
		public bool isTurretAllResearched()
		{
			string[] ids = this.data.TurretID.Split(new char[]
			{
				'|'
			});
			bool flag = true;
			foreach (string current in ids)
			{
				if (Player.instance.FindTurret(int.Parse(current)) == null)
				{
					flag = false;
					break;
				}
			}
			if (!flag)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Resolves the fitted module id in detail through the player's inventory; body, turret,
		/// engine, radio and track do the same.
		/// </summary>
		public PlayerTankEquipGun gun
		{
			get
			{
				return Player.instance.FindGun(this.detail.GunID);
			}
		}
		public PlayerTankEquipBody defaultBody
		{
			get
			{
				return new PlayerTankEquipBody((int)this.data.BodyID, 1);
			}
		}
		public PlayerTankEquipBody body
		{
			get
			{
				return Player.instance.FindBody(this.detail.BodyID);
			}
		}
		public PlayerTankEquipTurret turret
		{
			get
			{
				return Player.instance.FindTurret(this.detail.TurretID);
			}
		}
		public PlayerTankEquipEngine engine
		{
			get
			{
				return Player.instance.FindEngine(this.detail.EngineID);
			}
		}
		public PlayerTankEquipRadio radio
		{
			get
			{
				return Player.instance.FindRadio(this.detail.RadioID);
			}
		}
		public PlayerTankEquipTrack track
		{
			get
			{
				return Player.instance.FindTrack(this.detail.TrackID);
			}
		}
		public Table.Tank data
		{
			get
			{
				return Table.Tank.Get((uint)this.detail.id);
			}
		}
		public int GetState()
		{
			return this.detail.State;
		}
		/// <summary>
		/// A DamageRate above 100 holds a repair deadline, so the remaining time is that value
		/// minus server time; values of 100 or less return 0.
		/// </summary>
		public int GetRepairCD()
		{
			return (this.detail.DamageRate - 100 <= 0) ? 0 : (this.detail.DamageRate - (int)SysEnv.logicSrvTime);
		}
		public int RepairCDCountingDown()
		{
			if (this.detail.DamageRate > 100)
			{
				return this.detail.DamageRate - (int)SysEnv.logicSrvTime;
			}
			return 0;
		}
		/// <summary>
		/// Above 100, returns 100 until server time passes the deadline, then clears
		/// detail.DamageRate to 0 and returns 0: with a deadline of 5000, time 4990 gives 100 and
		/// time 5001 resets to 0.
		/// </summary>
		public int GetDamageRate()
		{
			if (this.detail.DamageRate > 100)
			{
				if ((long)this.detail.DamageRate - (long)SysEnv.logicSrvTime < 0L)
				{
					this.detail.DamageRate = 0;
					return 0;
				}
				return 100;
			}
			else
			{
				return this.detail.DamageRate;
			}
		}
		/// <summary>
		/// Needs State 0 plus either damage under DAMAGERATE or an expired repair deadline; unlike
		/// GetDamageRate it leaves DamageRate unchanged.
		/// </summary>
		public bool CanUse()
		{
			return this.detail.State == 0 && (this.detail.DamageRate < PlayerTank.DAMAGERATE || (this.detail.DamageRate > 100 && (long)this.detail.DamageRate - (long)SysEnv.logicSrvTime < 0L));
		}
		/// <summary>
		/// Mileage is divided by 1000: 2500 gives 2.5.
		/// </summary>
		public float GetDistance()
		{
			return (float)this.detail.Mileage / 1000f;
		}
		public void AddDistance(float dis)
		{
			this.distance += dis;
		}
		public int state
		{
			get
			{
				return this._state;
			}
			set
			{
				this._state = value;
			}
		}
		/// <summary>
		/// Each State value is a bit position, masked to 0–31 so the shift stays in range: isElite
		/// (6) sets or clears bit value 64.
		/// </summary>
		public void SetState(PlayerTank.State st, bool b)
		{
			if (b)
			{
				this.state |= 1 << (int)(st & (PlayerTank.State)31);
			}
			else
			{
				this.state &= ~(1 << (int)(st & (PlayerTank.State)31));
			}
		}
		public bool GetState(PlayerTank.State st)
		{
			int num = this._state >> (int)st & 1;
			return num == 1;
		}
		public bool IsBulletReady()
		{
			// True if the tank's bullet setting holds at least one nonzero count; no setting gives
			// false.
			TankItemInfo tankItemInfo = Player.instance.bulletSetting.FindInfo(this.id);
			bool result = false;
			if (tankItemInfo != null)
			{
				foreach (int current in tankItemInfo.nums)
				{
					if (current > 0)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}
		public void SetRank(UILabel l)
		{
			if (l != null)
			{
				// Level must be 1 to 10 to index LOMA; level 1 takes the first entry.
				l.text = PlayerTank.LOMA[(int)(this.data.Level - 1u)];
			}
		}
		public string getCountryStr()
		{
			// Takes the first digit of the tank id.
			string result = this.id.ToString().Substring(0, 1);
			return result;
		}
		public string getCountryIcon()
		{
			string result = string.Empty;
			return result;
		}
		public uint GetTankExp()
		{
			// Adds the player's shared exp to this tank's DevExp.
			uint result = Player.instance.globalexp + (uint)this.detail.DevExp;
			return result;
		}
		public override string ToString()
		{
			return this.name;
		}
		public string name
		{
			get
			{
				return this.data.Name;
			}
		}
		public int level
		{
			get
			{
				return (int)this.data.Level;
			}
		}
		public int tankId
		{
			get
			{
				return this.detail.id;
			}
		}
		public int id
		{
			get
			{
				return this.detail.id;
			}
		}
		public int tankTempId
		{
			get
			{
				return this.detail.id;
			}
		}
		public bool newBuy
		{
			get
			{
				return this._newBuy;
			}
			// Setting true also raises the player's newBuy flag; setting false leaves that flag as
			// it is.
			set
			{
				if (value)
				{
					Player.instance.SetState(Player.State.newBuy, true);
				}
				this._newBuy = value;
			}
		}
		public uint GetTankCost()
		{
			if (this.data.GType == 1u)
			{
				return TankTree.FindTreeByTank(this.data.ID).GoldCost;
			}
			return TankTree.FindTreeByTank(this.data.ID).CoinCost;
		}
		/// <summary>
		/// Sums each nonzero supply and material item's buy price at this tank's level.
		/// </summary>
		public uint GetSuppyCost()
		{
			uint num = 0u;
			for (int i = 0; i < this.detail.supplyItem.Count; i++)
			{
				if (this.detail.supplyItem[i] > 0)
				{
					num += Table.BattleItem.Get((uint)this.detail.supplyItem[i]).GetBuyPrice((uint)this.level);
				}
			}
			for (int i = 0; i < this.detail.material.Count; i++)
			{
				if (this.detail.material[i] > 0)
				{
					num += Table.BattleItem.Get((uint)this.detail.material[i]).GetBuyPrice((uint)this.level);
				}
			}
			return num;
		}
		/// <summary>
		/// Multiplies each bullet count by the price at the same index in the gun's '|'-separated
		/// BulletPrice: counts 3 and 5 with prices 10|20 give 130.
		/// </summary>
		public uint GetBulletCost()
		{
			TankComponentGun tankComponentGun = TankComponentGun.Get((uint)this.detail.GunID);
			uint num = 0u;
			string[] array = tankComponentGun.BulletPrice.Split(new char[]
			{
				'|'
			});
			for (int i = 0; i < this.detail.bullet.Count; i++)
			{
				num += (uint)this.detail.bullet[i] * uint.Parse(array[i]);
			}
			return num;
		}
		public Table.Tank GetData()
		{
			if (!Table.Tank.datas.ContainsKey((uint)this.tankId))
			{
				throw new Exception("Table Tank errer " + this.tankId);
			}
			return Table.Tank.datas[(uint)this.tankId];
		}
		public int getTreeSortId()
		{
			if (this.treeSortId != 0)
			{
				return this.treeSortId;
			}
			return this.treeSortId;
		}
		/// <summary>
		/// Builds four item settings from the info's lists, each with its own copy of the numbers,
		/// and stores them under the tank id, replacing any earlier entry.
		/// </summary>
		public void SetInfo(TankInfo info)
		{
			this.detail = info;
			int id = info.id;
			TankItemInfo tankItemInfo = new TankItemInfo();
			tankItemInfo.autoBuy = info.supplyItemAutoBuy;
			tankItemInfo.nums.AddRange(info.supplyItem);
			if (!Player.instance.battleItems.battleItems.ContainsKey(id))
			{
				Player.instance.battleItems.battleItems.Add(id, tankItemInfo);
			}
			else
			{
				Player.instance.battleItems.battleItems[id] = tankItemInfo;
			}
			tankItemInfo = new TankItemInfo();
			tankItemInfo.autoBuy = info.bulletAutoBuy;
			tankItemInfo.nums.AddRange(info.bullet);
			if (!Player.instance.bulletSetting.infos.ContainsKey(id))
			{
				Player.instance.bulletSetting.infos.Add(id, tankItemInfo);
			}
			else
			{
				Player.instance.bulletSetting.infos[id] = tankItemInfo;
			}
			tankItemInfo = new TankItemInfo();
			tankItemInfo.autoBuy = info.materialAutoBuy;
			tankItemInfo.nums.AddRange(info.material);
			if (!Player.instance.battleItems.costItems.ContainsKey(id))
			{
				Player.instance.battleItems.costItems.Add(id, tankItemInfo);
			}
			else
			{
				Player.instance.battleItems.costItems[id] = tankItemInfo;
			}
			tankItemInfo = new TankItemInfo();
			tankItemInfo.autoBuy = info.coatingAutoBuy;
			tankItemInfo.nums.AddRange(info.coating);
			if (Player.instance.battleItems.coatingItems.ContainsKey(id))
			{
				Player.instance.battleItems.coatingItems[id] = tankItemInfo;
			}
			else
			{
				Player.instance.battleItems.coatingItems.Add(id, tankItemInfo);
			}
		}
		public bool isInBattle()
		{
			return this.detail.State == 1;
		}
		/// <summary>
		/// Bit positions used by SetState and GetState for the flags in _state.
		/// </summary>
		public enum State
		{
			canUpgrade = 1,
			canResearchNextTank = 2,
			canTurret = 3,
			enoughExpForTurret = 4,
			enoughExpForGun = 5,
			isElite = 6,
			zeroArmor = 7,
			crewTrained = 8,
			crewNotTrained = 9,
			canUse = 10
		}
	}
}

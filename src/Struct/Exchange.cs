/*
 * Defines the records that a RakNet BitStream carries: each class writes its fields with
 * WriteCompressed in a fixed order, and reads them back with ReadCompressed in the same order.
 * Nothing tags the fields on the wire, so a field added, dropped or moved on one side must change
 * the same way on the other side, or every later read goes out of step. Each list goes out as a
 * short count followed by its elements. Elements that are classes are written and read by calling
 * their own Serialize and Unserialize, so a change in a nested class changes the layout of every
 * record that holds it. Each Unserialize returns false at the first read that fails, and rejects
 * any count above 10000.
 */
using System.Collections.Generic;
using RakNet;

namespace Struct
{
	/// <summary>
	/// A tank record: the tank's id, six part IDs, progress counters, six int lists and a few
	/// trailing values. The supply item, material, bullet and coating lists are each followed on
	/// the wire by their auto-buy flag. The equips and equip lists have no flag.
	/// </summary>
	public class TankInfo
	{
		public int id;	//座驾id

		//整车配件
		public int BodyID;
		public int GunID;
		public int TurretID;
		public int RadioID;
		public int EngineID;
		public int TrackID;

		public int DevExp;
		public int Mileage;
		public int DamageRate;
		public int BattleTimes;
		public int State;
		public List<int> supplyItem = new List<int>();	//补给品id
		public bool supplyItemAutoBuy;					//补给品是否自动购买
		public List<int> material = new List<int>();	//材料id
		public bool materialAutoBuy;					//材料是否自动购买
		public List<int> bullet = new List<int>();		//炮弹id
		public bool bulletAutoBuy;						//炮弹是否自动购买
		public List<int> coating = new List<int>();		//涂装id
		public bool coatingAutoBuy;						//涂装是否自动购买
		/// <summary>
		/// equips and equip are separate lists, each with its own count. They are written one after
		/// the other with no flag between them, and Unserialize reads them in the same order.
		/// </summary>
		public List<int> equips = new List<int>();
		public List<int> equip = new List<int>();


		/// <summary>
		/// These are bytes, so the byte overloads of WriteCompressed and ReadCompressed are used.
		/// Changing either type to int would change the width on one side only, unless both sides
		/// change.
		/// </summary>
		public byte expRate;
		public byte coinRate;
		public int pilotExp;
		/// <summary>
		/// strengthenGain is read and written as a plain int, and no range is checked here.
		/// </summary>
		public int strengthenGain;	//改造的等级
		public bool isSell;


		/// <summary>
		/// Writes the twelve scalars in declaration order. Each list follows as its count, its
		/// elements, then its flag where it has one. Example: supplyItem {5, 7} with
		/// supplyItemAutoBuy true writes (short)2, 5, 7, true. An empty list writes only (short)0
		/// and its flag.
		/// </summary>
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(BodyID);
			stream.WriteCompressed(GunID);
			stream.WriteCompressed(TurretID);
			stream.WriteCompressed(RadioID);
			stream.WriteCompressed(EngineID);
			stream.WriteCompressed(TrackID);
			stream.WriteCompressed(DevExp);
			stream.WriteCompressed(Mileage);
			stream.WriteCompressed(DamageRate);
			stream.WriteCompressed(BattleTimes);
			stream.WriteCompressed(this.State);
			// The count is cast to short because Unserialize reads a short here, so both sides
			// must keep the same type.
			stream.WriteCompressed((short)supplyItem.Count);
			for(int i=0; i<supplyItem.Count; i++)
			{
				stream.WriteCompressed(supplyItem[i]);
			}
			stream.WriteCompressed(supplyItemAutoBuy);
			stream.WriteCompressed((short)material.Count);
			for(int i=0; i<material.Count; i++)
			{
				stream.WriteCompressed(material[i]);
			}
			stream.WriteCompressed(materialAutoBuy);
			stream.WriteCompressed((short)bullet.Count);
			for(int i=0; i<bullet.Count; i++)
			{
				stream.WriteCompressed(bullet[i]);
			}
			stream.WriteCompressed(bulletAutoBuy);
			stream.WriteCompressed((short)coating.Count);
			for(int i=0; i<coating.Count; i++)
			{
				stream.WriteCompressed(coating[i]);
			}
			stream.WriteCompressed(coatingAutoBuy);
			// From here the lists carry no auto-buy flag, which matches the reader's missing flag
			// read after equips.
			stream.WriteCompressed((short)equips.Count);
			for(int i = 0; i < equips.Count; i++)
			{
				stream.WriteCompressed(equips[i]);
			}

			stream.WriteCompressed((short)equip.Count);
			for(int i = 0; i < equip.Count; i++)
			{
				stream.WriteCompressed(equip[i]);
			}
			// These five values come after all the lists. A reader that stops early never reaches
			// them.
			stream.WriteCompressed(expRate);
			stream.WriteCompressed(coinRate);
			stream.WriteCompressed(pilotExp);
			stream.WriteCompressed(strengthenGain);
			stream.WriteCompressed(isSell);
		}

		/// <summary>
		/// Reads in exactly the order that Serialize writes. On the first failed read it returns
		/// false at once, so fields already read keep their new values and the current list may be
		/// partly filled. Lists are appended to and never cleared, so reading into a used instance
		/// adds to its old contents. Use a new instance for each read.
		/// </summary>
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref BodyID))
				return false;
			if(!stream.ReadCompressed(ref GunID))
				return false;
			if(!stream.ReadCompressed(ref TurretID))
				return false;
			if(!stream.ReadCompressed(ref RadioID))
				return false;
			if(!stream.ReadCompressed(ref EngineID))
				return false;
			if(!stream.ReadCompressed(ref TrackID))
				return false;
			if(!stream.ReadCompressed(ref DevExp))
				return false;
			if(!stream.ReadCompressed(ref Mileage))
				return false;
			if(!stream.ReadCompressed(ref DamageRate))
				return false;
			if(!stream.ReadCompressed(ref BattleTimes))
				return false;
			if(!stream.ReadCompressed(ref this.State))
				return false;
			// Same pattern for every list: read a short count. Zero or a negative count reads no
			// elements. A count above 10000 fails before any element is read, which bounds the
			// loop. Example: a count of 3 reads three ints and adds them in order.
			short supplyItemCnt = 0;
			if(!stream.ReadCompressed(ref supplyItemCnt))
				return false;
			if(supplyItemCnt > 0)
			{
				if(supplyItemCnt > 10000)
					return false;

				for(short i = 0; i < supplyItemCnt; ++i)
				{
					int supplyItemTmp = 0;
					if(!stream.ReadCompressed(ref supplyItemTmp))
						return false;
					supplyItem.Add(supplyItemTmp);
				}
			}
			// The flag is read only after the whole list, as Serialize writes it.
			if(!stream.ReadCompressed(ref supplyItemAutoBuy))
				return false;
			short materialCnt = 0;
			if(!stream.ReadCompressed(ref materialCnt))
				return false;
			if(materialCnt > 0)
			{
				if(materialCnt > 10000)
					return false;
				
				for(short i = 0; i < materialCnt; ++i)
				{
					int materialTmp = 0;
					if(!stream.ReadCompressed(ref materialTmp))
						return false;
					material.Add(materialTmp);
				}
			}
			if(!stream.ReadCompressed(ref materialAutoBuy))
				return false;
			short bulletCnt = 0;
			if(!stream.ReadCompressed(ref bulletCnt))
				return false;
			if(bulletCnt > 0)
			{
				if(bulletCnt > 10000)
					return false;
				
				for(short i = 0; i < bulletCnt; ++i)
				{
					int bulletTmp = 0;
					if(!stream.ReadCompressed(ref bulletTmp))
						return false;
					bullet.Add(bulletTmp);
				}
			}
			if(!stream.ReadCompressed(ref bulletAutoBuy))
				return false;
			short coatingCnt = 0;
			if(!stream.ReadCompressed(ref coatingCnt))
				return false;
			if(coatingCnt > 0)
			{
				if(coatingCnt > 10000)
					return false;
				
				for(short i = 0; i < coatingCnt; ++i)
				{
					int coatingTmp = 0;
					if(!stream.ReadCompressed(ref coatingTmp))
						return false;
					coating.Add(coatingTmp);
				}
			}
			if(!stream.ReadCompressed(ref coatingAutoBuy))
				return false;
			// equips and equip are read with no flag between them, which mirrors the layout in
			// Serialize.
			short equipsCnt = 0;
			if(!stream.ReadCompressed(ref equipsCnt))
				return false;
			if(equipsCnt > 0)
			{
				if(equipsCnt > 10000)
					return false;
				
				for(short i = 0; i < equipsCnt; ++i)
				{
					int equipTmp = 0;
					if(!stream.ReadCompressed(ref equipTmp))
						return false;
					equips.Add(equipTmp);
				}
			}

			// equipCnt is a separate local from equipsCnt, so the second count cannot reuse the
			// first.
			short equipCnt = 0;
			if(!stream.ReadCompressed(ref equipCnt))
				return false;
			if(equipCnt > 0)
			{
				if(equipCnt > 10000)
					return false;
				
				for(short i = 0; i < equipCnt; ++i)
				{
					int equipTmp = 0;
					if(!stream.ReadCompressed(ref equipTmp))
						return false;
					equip.Add(equipTmp);
				}
			}
			// The byte refs match the byte writes of expRate and coinRate.
			if(!stream.ReadCompressed(ref expRate))
				return false;
			if(!stream.ReadCompressed(ref coinRate))
				return false;
			if(!stream.ReadCompressed(ref pilotExp))
				return false;
			if(!stream.ReadCompressed(ref strengthenGain))
				return false;
			if(!stream.ReadCompressed(ref isSell))
				return false;
			return true;
		}
	};


	/// <summary>
	/// A pair with a byte key and an int value, written key first. Its key is one byte, unlike
	/// KeyValue, so the two layouts are not interchangeable.
	/// </summary>
	public class TankAttrPair
	{
		public byte key;
		public int value;

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(key);
			stream.WriteCompressed(value);
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref key))
				return false;
			if(!stream.ReadCompressed(ref value))
				return false;
			return true;
		}
	};


	/// <summary>
	/// A pilot entry, written as a byte id then an int state.
	/// </summary>
	public class TankPilot
	{
		public byte id;
		public int state;	//飞行员的状态

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(state);
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref state))
				return false;
			return true;
		}
	};

	/// <summary>
	/// A module entry, written as a byte id, then state, then interval. BattleRoomPlayerPro reads
	/// these one after another, so all three fields must keep this order.
	/// </summary>
	public class TankModule
	{
		public byte id;
		public int state;
		public int interval;

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(state);
			stream.WriteCompressed(interval);
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref state))
				return false;
			if(!stream.ReadCompressed(ref interval))
				return false;
			return true;
		}
	};
	

	/// <summary>
	/// A tank id followed by a count-prefixed list of BattleItem. Each element writes its own four
	/// ints.
	/// </summary>
	public class ItemInfo
	{
		public int tankid;
		public List<BattleItem> items = new List<BattleItem>();

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(tankid);
			stream.WriteCompressed((short)items.Count);
			for(int i = 0; i < items.Count; i++)
			{
				items[i].Serialize(stream);
			}
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref tankid))
				return false;
			short itemCount = 0;
			if(!stream.ReadCompressed(ref itemCount))
				return false;
			if(itemCount > 0)
			{
				if(itemCount > 10000)
					return false;
				for(short i = 0; i < itemCount; ++i)
				{
					// A new BattleItem is made for each element. If any element fails, the whole
					// read fails, and the items read before it stay in the list.
					BattleItem item = new BattleItem();
					if(!item.Unserialize(stream))
						return false;
					items.Add(item);
				}
			}
			return true;
		}

	};

	/// <summary>
	/// A gun id, its auto-buy flag, then a count-prefixed BattleBullet list. Here the flag comes
	/// before the list, while in TankInfo each flag follows its list.
	/// </summary>
	public class BulletInfo
	{
		public int gunid;
		public bool autoBuy;
		public List<BattleBullet> bullet = new List<BattleBullet>();

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(gunid);
			stream.WriteCompressed(autoBuy);
			stream.WriteCompressed((short)bullet.Count);
			for(int i = 0; i < bullet.Count; i++)
			{
				bullet[i].Serialize(stream);
			}
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref gunid))
				return false;
			if(!stream.ReadCompressed(ref autoBuy))
				return false;

			// The count is read only after gunid and autoBuy have been read successfully.
			short itemCount = 0;
			if(!stream.ReadCompressed(ref itemCount))
				return false;
			if(itemCount > 0)
			{
				if(itemCount > 10000)
					return false;
				for(short i = 0; i < itemCount; ++i)
				{
					BattleBullet item = new BattleBullet();
					if(!item.Unserialize(stream))
						return false;
					bullet.Add(item);
				}
			}
			return true;
		}
		
	};

	/// <summary>
	/// An id and a level, both ints. ComponentInfo embeds it inline.
	/// </summary>
	public class IDLevel
	{
		public int id;
		public int Level;

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(Level);
		}

		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref Level))
				return false;
			return true;
		}

	}

	/// <summary>
	/// A position followed inline by an IDLevel, with no count or marker between them.
	/// </summary>
	public class ComponentInfo
	{
		public int pos;	//位置
		/// <summary>
		/// info is created in its initializer, and Unserialize reads into this same instance.
		/// Setting info to null would make both Serialize and Unserialize throw.
		/// </summary>
		public IDLevel info = new IDLevel();

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(pos);
			info.Serialize(stream);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref pos))
				return false;
			if(!info.Unserialize(stream))
				return false;
			return true;
		}
	};

	/// <summary>
	/// Battle totals for one tank: thirteen ints, then a count-prefixed list of HonorInfo.
	/// </summary>
	public class TankRecordInfo
	{
		public int id;
		public int fightTimes;
		public int fightWin;
		public int fightFail;
		public int survive;
		public int hitTimes;
		public int fireTimes;
		public int totalExp;
		public int totalDamage;
		public int totalDestroy;
		public int totalLight;
		public int maxDestroy;
		public int maxExp;
		public List<HonorInfo> honor = new List<HonorInfo>();

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(fightTimes);
			stream.WriteCompressed(fightWin);
			stream.WriteCompressed(fightFail);
			stream.WriteCompressed(survive);
			stream.WriteCompressed(hitTimes);
			stream.WriteCompressed(fireTimes);
			stream.WriteCompressed(totalExp);
			stream.WriteCompressed(totalDamage);
			stream.WriteCompressed(totalDestroy);
			stream.WriteCompressed(totalLight);
			stream.WriteCompressed(maxDestroy);
			stream.WriteCompressed(maxExp);
			// Each honor element writes a byte id and an int value, after the short count.
			stream.WriteCompressed((short)honor.Count);
			for (int i = 0; i< honor.Count; i++)
				honor[i].Serialize(stream);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref fightTimes))
				return false;
			if(!stream.ReadCompressed(ref fightWin))
				return false;
			if(!stream.ReadCompressed(ref fightFail))
				return false;
			if(!stream.ReadCompressed(ref survive))
				return false;
			if(!stream.ReadCompressed(ref hitTimes))
				return false;
			if(!stream.ReadCompressed(ref fireTimes))
				return false;
			if(!stream.ReadCompressed(ref totalExp))
				return false;
			if(!stream.ReadCompressed(ref totalDamage))
				return false;
			if(!stream.ReadCompressed(ref totalDestroy))
				return false;
			if(!stream.ReadCompressed(ref totalLight))
				return false;
			if(!stream.ReadCompressed(ref maxDestroy))
				return false;
			if(!stream.ReadCompressed(ref maxExp))
				return false;
			// Uses the same count rule as the other lists: zero or below reads nothing, and above
			// 10000 fails.
			short honorCnt = 0;
			if (!stream.ReadCompressed(ref honorCnt))
				return false;
			
			if (honorCnt > 0)
			{
				if (honorCnt > 10000)
					return false;
				for (short i = 0; i < honorCnt; ++i)
				{
					HonorInfo info = new HonorInfo();
					if (!info.Unserialize(stream))
						return false;
					honor.Add(info);
				}
			}
			return true;
		}

	};

	/// <summary>
	/// A player's state in a battle room: user id, two strings, group and team bytes, position and
	/// rotation, hit points, destroyer id, tank and part IDs, then a count-prefixed list of
	/// decorations.
	/// </summary>
	public class BattleRoomPlayerInfo
	{
		public int userid;
		/// <summary>
		/// Strings are sent with the RakString overloads. Unserialize fills these existing
		/// instances, so they must not be null when a read starts.
		/// </summary>
		public RakString name = new RakString();
		public RakString clanShortName = new RakString();
		/// <summary>
		/// group and team are bytes, so their byte overloads must match on both sides.
		/// </summary>
		public byte group;
		public byte team;
		public int x;
		public int y;
		public int z;
		public int rot;
		public int Hp;
		public int CurHp;
		public int destroyerUID;
		
		public int tankID;
		public int BodyID;
		public int GunID;
		public int TurretID;
		public int RadioID;
		public int EngineID;
		public int TrackID;
		public int CoatingID;
		public List<BattleDecorate> DecorateID = new List<BattleDecorate>();

		#region Serialize & Unserialize
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(userid);
			stream.WriteCompressed(name);
			stream.WriteCompressed(clanShortName);
			stream.WriteCompressed(group);
			stream.WriteCompressed(team);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
			stream.WriteCompressed(rot);
			stream.WriteCompressed(Hp);
			stream.WriteCompressed(CurHp);
			stream.WriteCompressed(destroyerUID);
			stream.WriteCompressed(tankID);
			stream.WriteCompressed(BodyID);
			stream.WriteCompressed(GunID);
			stream.WriteCompressed(TurretID);
			stream.WriteCompressed(RadioID);
			stream.WriteCompressed(EngineID);
			stream.WriteCompressed(TrackID);
			stream.WriteCompressed(CoatingID);
			// Each BattleDecorate writes pos and id. The count is a short, as it is for every
			// other list.
			stream.WriteCompressed((short)DecorateID.Count);
			for (int i = 0; i < DecorateID.Count; i++)
			{
				DecorateID[i].Serialize(stream);
			}
		}
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref userid))
				return false;
			// RakString is read by passing the object itself, with no ref, so the string is filled
			// in place in the existing instance.
			if(!stream.ReadCompressed(name))
				return false;
			if (!stream.ReadCompressed(clanShortName))
				return false;
			if(!stream.ReadCompressed(ref group))
				return false;
			if(!stream.ReadCompressed(ref team))
				return false;
			if(!stream.ReadCompressed(ref x))
				return false;
			if(!stream.ReadCompressed(ref y))
				return false;
			if(!stream.ReadCompressed(ref z))
				return false;
			if(!stream.ReadCompressed(ref rot))
				return false;
			if(!stream.ReadCompressed(ref Hp))
				return false;
			if(!stream.ReadCompressed(ref CurHp))
				return false;
			if(!stream.ReadCompressed(ref destroyerUID))
				return false;
			if(!stream.ReadCompressed(ref tankID))
				return false;
			if(!stream.ReadCompressed(ref BodyID))
				return false;
			if(!stream.ReadCompressed(ref GunID))
				return false;
			if(!stream.ReadCompressed(ref TurretID))
				return false;
			if(!stream.ReadCompressed(ref RadioID))
				return false;
			if(!stream.ReadCompressed(ref EngineID))
				return false;
			if(!stream.ReadCompressed(ref TrackID))
				return false;
			if(!stream.ReadCompressed(ref CoatingID))
				return false;
			// Decorations are the last part of the record and follow the same count rule as the
			// other lists.
			short DecorCont = 0;
			if(!stream.ReadCompressed(ref DecorCont))
				return false;
			if(DecorCont > 0)
			{
				if (DecorCont > 10000)
					return false;
				for (short i = 0; i < DecorCont; i++)
				{
					BattleDecorate Decor = new BattleDecorate();
					if (!Decor.Unserialize(stream))
						return false;
					DecorateID.Add(Decor);
				}
			}
			return true;
		}
		#endregion
	}

	/// <summary>
	/// Full battle attributes for a player: uid and two reload values, then six count-prefixed
	/// lists, then nineteen ints from bulletType to Power. The lists are items, bullet, module,
	/// pilot, pilotSkill and equip, in that order.
	/// </summary>
	public class BattleRoomPlayerPro
	{
		public int uid;
		public int LoadBulletNumRemain;
		public int NextFireRemainCD;
		public List<BattleItem> items = new List<BattleItem>();
		public List<BattleBullet> bullet = new List<BattleBullet>();
		public List<TankModule> module = new List<TankModule>();
		public List<TankPilot> pilot = new List<TankPilot>();
		public List<PilotSkillInfo> pilotSkill = new List<PilotSkillInfo>();
		public List<int> equip = new List<int>();
		public int bulletType;
		public int LoadBulletSpeed;
		public int LoadBulletNum;
		public int LoadBulletCD;
		public int TurretRotateSpeed;
		public int TurretDownAngel;
		public int TurretUpAngel;
		public int Hp;
		public int ForwardSpeed;
		public int BackSpeed;
		public int WheelSpeed;
		public int View;
		public int RadioDistance;
		public int Hide;
		public int AimTime;
		public int OneHundredAccuracy;
		public int StartSpeed;
		public int ClimbingAngle;
		public int Power;

		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(uid);
			stream.WriteCompressed(LoadBulletNumRemain);
			stream.WriteCompressed(NextFireRemainCD);
			// The six lists must stay in this order, because Unserialize reads six counts one
			// after another with nothing to tell them apart.
			stream.WriteCompressed((short)items.Count);
			for(int i = 0; i < items.Count; i++)
			{
				items[i].Serialize(stream);
			}
			stream.WriteCompressed((short)bullet.Count);
			for(int i = 0; i < bullet.Count; i++)
			{
				bullet[i].Serialize(stream);
			}
			stream.WriteCompressed((short)module.Count);
			for(int i = 0; i < module.Count; i++)
			{
				module[i].Serialize(stream);
			}
			stream.WriteCompressed((short)pilot.Count);
			for(int i = 0; i < pilot.Count; i++)
			{
				pilot[i].Serialize(stream);
			}
			stream.WriteCompressed((short)pilotSkill.Count);
			for(int i = 0; i < pilotSkill.Count; i++)
			{
				pilotSkill[i].Serialize(stream);
			}
			stream.WriteCompressed((short)equip.Count);
			for(int i = 0; i < equip.Count; i++)
			{
				stream.WriteCompressed(equip[i]);
			}
			// These nineteen ints follow the lists in declaration order.
			stream.WriteCompressed(bulletType);
			stream.WriteCompressed(LoadBulletSpeed);
			stream.WriteCompressed(LoadBulletNum);
			stream.WriteCompressed(LoadBulletCD);
			stream.WriteCompressed(TurretRotateSpeed);
			stream.WriteCompressed(TurretDownAngel);
			stream.WriteCompressed(TurretUpAngel);
			stream.WriteCompressed(Hp);
			stream.WriteCompressed(ForwardSpeed);
			stream.WriteCompressed(BackSpeed);
			stream.WriteCompressed(WheelSpeed);
			stream.WriteCompressed(View);
			stream.WriteCompressed(RadioDistance);
			stream.WriteCompressed(Hide);
			stream.WriteCompressed(AimTime);
			stream.WriteCompressed(OneHundredAccuracy);
			stream.WriteCompressed(StartSpeed);
			stream.WriteCompressed(ClimbingAngle);
			stream.WriteCompressed(Power);
		}
		/// <summary>
		/// Reads in the same order as Serialize and returns false at the first failure. Lists read
		/// before the failure keep their elements. The reader appends to the lists, so use a new
		/// instance.
		/// </summary>
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref uid))
				return false;
			if(!stream.ReadCompressed(ref LoadBulletNumRemain))
				return false;
			if(!stream.ReadCompressed(ref NextFireRemainCD))
				return false;
			// One short, itemCNT, serves all six counts and is reset to 0 before each read. The
			// 10000 limit is checked for each list separately.
			short itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					BattleItem tankitem = new BattleItem();
					if(!tankitem.Unserialize(stream))
						return false;
					items.Add(tankitem);
				}
			}
			itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					BattleBullet tankitem = new BattleBullet();
					if(!tankitem.Unserialize(stream))
						return false;
					bullet.Add(tankitem);
				}
			}
			itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					// Each module element reads a byte id, then state, then interval, through
					// TankModule.Unserialize.
					TankModule tankitem = new TankModule();
					if(!tankitem.Unserialize(stream))
						return false;
					module.Add(tankitem);
				}
			}
			itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					TankPilot tankitem = new TankPilot();
					if(!tankitem.Unserialize(stream))
						return false;
					pilot.Add(tankitem);
				}
			}
			itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					// Pilot skill elements read a byte id then an int exp.
					PilotSkillInfo tankitem = new PilotSkillInfo();
					if(!tankitem.Unserialize(stream))
						return false;
					pilotSkill.Add(tankitem);
				}
			}
			itemCNT = 0;
			if(!stream.ReadCompressed(ref itemCNT))
				return false;
			if(itemCNT > 0)
			{
				if(itemCNT > 10000)
					return false;
				for(short i = 0; i < itemCNT; ++i)
				{
					// equip holds plain ints, read directly rather than through a nested class.
					int tankitem = 0;
					if(!stream.ReadCompressed(ref tankitem))
						return false;
					equip.Add(tankitem);
				}
			}
			// These values are read only after all six lists have been read.
			if(!stream.ReadCompressed(ref bulletType))
				return false;
			if(!stream.ReadCompressed(ref LoadBulletSpeed))
				return false;
			if(!stream.ReadCompressed(ref LoadBulletNum))
				return false;
			if(!stream.ReadCompressed(ref LoadBulletCD))
				return false;
			if(!stream.ReadCompressed(ref TurretRotateSpeed))
				return false;
			if(!stream.ReadCompressed(ref TurretDownAngel))
				return false;
			if(!stream.ReadCompressed(ref TurretUpAngel))
				return false;
			if(!stream.ReadCompressed(ref Hp))
				return false;
			if(!stream.ReadCompressed(ref ForwardSpeed))
				return false;
			if(!stream.ReadCompressed(ref BackSpeed))
				return false;
			if(!stream.ReadCompressed(ref WheelSpeed))
				return false;
			if(!stream.ReadCompressed(ref View))
				return false;
			if(!stream.ReadCompressed(ref RadioDistance))
				return false;
			if(!stream.ReadCompressed(ref Hide))
				return false;
			if(!stream.ReadCompressed(ref AimTime))
				return false;
			if(!stream.ReadCompressed(ref OneHundredAccuracy))
				return false;
			if(!stream.ReadCompressed(ref StartSpeed))
				return false;
			if(!stream.ReadCompressed(ref ClimbingAngle))
				return false;
			if(!stream.ReadCompressed(ref Power))
				return false;
			return true;
		}
	}

	/// <summary>
	/// A pilot skill, sent as a byte id then an int exp.
	/// </summary>
	public class PilotSkillInfo
	{
		public byte id;
		public int exp;
		
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(exp);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref id))
				return false;
			if(!stream.ReadCompressed(ref exp))
				return false;
			return true;
		}

	};

	/// <summary>
	/// An item slot: position, item id, count and cd, all ints, in this order. ItemInfo and
	/// BattleRoomPlayerPro both embed it.
	/// </summary>
	public class BattleItem
	{
		public int pos;
		public int itemid;
		public int itemnum;
		public int cd;
		
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(pos);
			stream.WriteCompressed(itemid);
			stream.WriteCompressed(itemnum);
			stream.WriteCompressed(cd);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref pos))
				return false;
			if(!stream.ReadCompressed(ref itemid))
				return false;
			if(!stream.ReadCompressed(ref itemnum))
				return false;
			if(!stream.ReadCompressed(ref cd))
				return false;
			return true;
		}
		
	};

	/// <summary>
	/// A bullet slot: position, type and count, all ints. BulletInfo and BattleRoomPlayerPro both
	/// embed it.
	/// </summary>
	public class BattleBullet
	{
		public int pos; 
		public int type;
		public int num;
		
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(pos);
			stream.WriteCompressed(type);
			stream.WriteCompressed(num);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref pos))
				return false;
			if(!stream.ReadCompressed(ref type))
				return false;
			if(!stream.ReadCompressed(ref num))
				return false;
			return true;
		}
		
	};

	/// <summary>
	/// A decoration, sent as a position then an id. BattleRoomPlayerInfo holds a list of these.
	/// </summary>
	public class BattleDecorate
	{
		public int pos;
		public int id; 
		
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(pos);
			stream.WriteCompressed(id);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref pos))
				return false;
			if(!stream.ReadCompressed(ref id))
				return false;
			return true;
		}
		
	};


	/// <summary>
	/// Two ints, key first. TankAttrPair has a byte key, so the two do not share a layout.
	/// </summary>
	public class KeyValue
	{
		public int key;
		public int value;
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(key);
			stream.WriteCompressed(value);
		}
		
		public bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref key))
				return false;
			if(!stream.ReadCompressed(ref value))
				return false;
			return true;
		}
		
	}

	/// <summary>
	/// An honor entry, sent as a byte id then an int value. It is read inside TankRecordInfo's
	/// honor list.
	/// </summary>
	public class HonorInfo
	{
		public byte id;
		public int value;
		public void Serialize(BitStream stream)
		{
			stream.WriteCompressed(id);
			stream.WriteCompressed(value);
		}
		public bool Unserialize(BitStream stream)
		{
			if (!stream.ReadCompressed(ref id))
				return false;
			if (!stream.ReadCompressed(ref value))
				return false;
			return true;
		}
	}
}

/*
 * Holds one player's end-of-battle statistics, plus hurt records and honor entries, and converts
 * them to and from a RakNet BitStream. BattleResultInfo writes its scalar fields first, then each
 * list as a 16-bit count followed by that many elements, each written by the element's own
 * Serialize; BattleHurtInfo is the element type of the first list. Unserialize mirrors this order
 * exactly and fails fast, returning false on the first failed read or on an oversized count.
 */
using System.Collections.Generic;

namespace Struct{

	/// <summary>
	/// One hurt record: a user id, a type byte and a 16-bit value, written and read in that order.
	/// </summary>
	public class BattleHurtInfo{

		public int defUserid;
		public byte type;
		public short value;
	
		public BattleHurtInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(defUserid);
			stream.WriteCompressed(type);
			stream.WriteCompressed(value);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref defUserid)) return false;
			if(!stream.ReadCompressed(ref type)) return false;
			if(!stream.ReadCompressed(ref value)) return false;
			return true;
		}
	}
	
	public class BattleResultInfo{
		
		public byte group;
		public byte team;
		public bool isQuit;
		public int userid;
		/// <summary>
		/// Both strings are created here because Unserialize passes these instances to
		/// ReadCompressed without ref and fills them in place, so they must not be null.
		/// </summary>
		public RakNet.RakString name = new RakNet.RakString();
		public RakNet.RakString clanShortName = new RakNet.RakString();
		public int tankid;
		public byte tanklv;
		public short atkFire;
		public short atkHitTarget;
		public short atkPenetrate;
		public byte destroyEnemyCount;
		public byte brokenEnemyCount;
		public byte found;
		public int hurt;
		public int helpHurt;
		public int resistHurt;
		public short defHitSelf;
		public short defPenetrate;
		public short defUnHurt;
		public short atkBasePoint;
		public short defBasePoint;
		public int walkDistance;
		public int destroyerUID;
		public int exp;
		public int coin;
		
		/// <summary>
		/// Unserialize appends to these lists without clearing them, so reading into a reused
		/// instance keeps any earlier entries.
		/// </summary>
		public List<BattleHurtInfo> hurtinfo = new List<BattleHurtInfo>();
		
		public List<HonorInfo> honor = new List<HonorInfo>();
	
		public BattleResultInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(group);
			stream.WriteCompressed(team);
			stream.WriteCompressed(isQuit);
			stream.WriteCompressed(userid);
			stream.WriteCompressed(name);
			stream.WriteCompressed(clanShortName);
			stream.WriteCompressed(tankid);
			stream.WriteCompressed(tanklv);
			stream.WriteCompressed(atkFire);
			stream.WriteCompressed(atkHitTarget);
			stream.WriteCompressed(atkPenetrate);
			stream.WriteCompressed(destroyEnemyCount);
			stream.WriteCompressed(brokenEnemyCount);
			stream.WriteCompressed(found);
			stream.WriteCompressed(hurt);
			stream.WriteCompressed(helpHurt);
			stream.WriteCompressed(resistHurt);
			stream.WriteCompressed(defHitSelf);
			stream.WriteCompressed(defPenetrate);
			stream.WriteCompressed(defUnHurt);
			stream.WriteCompressed(atkBasePoint);
			stream.WriteCompressed(defBasePoint);
			stream.WriteCompressed(walkDistance);
			stream.WriteCompressed(destroyerUID);
			stream.WriteCompressed(exp);
			stream.WriteCompressed(coin);
			
			// Each list is prefixed with its count cast to short; the reader rejects counts above
			// 10000, so a list sent this way must stay within that size to be read back.
			stream.WriteCompressed((short)hurtinfo.Count);
			for(int i = 0; i < hurtinfo.Count; ++i){
				hurtinfo[i].Serialize(stream);
			}
			
			stream.WriteCompressed((short)honor.Count);
			for(int i = 0; i < honor.Count; ++i){
				honor[i].Serialize(stream);	
			}
		}
		
		/// <summary>
		/// Reads fields in the same order Serialize writes them; returns false on the first failed
		/// read, leaving any fields already read overwritten.
		/// </summary>
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref group)) return false;
			if(!stream.ReadCompressed(ref team)) return false;
			if(!stream.ReadCompressed(ref isQuit)) return false;
			if(!stream.ReadCompressed(ref userid)) return false;
			if(!stream.ReadCompressed(name)) return false;
			if(!stream.ReadCompressed(clanShortName)) return false;
			if(!stream.ReadCompressed(ref tankid)) return false;
			if(!stream.ReadCompressed(ref tanklv)) return false;
			if(!stream.ReadCompressed(ref atkFire)) return false;
			if(!stream.ReadCompressed(ref atkHitTarget)) return false;
			if(!stream.ReadCompressed(ref atkPenetrate)) return false;
			if(!stream.ReadCompressed(ref destroyEnemyCount)) return false;
			if(!stream.ReadCompressed(ref brokenEnemyCount)) return false;
			if(!stream.ReadCompressed(ref found)) return false;
			if(!stream.ReadCompressed(ref hurt)) return false;
			if(!stream.ReadCompressed(ref helpHurt)) return false;
			if(!stream.ReadCompressed(ref resistHurt)) return false;
			if(!stream.ReadCompressed(ref defHitSelf)) return false;
			if(!stream.ReadCompressed(ref defPenetrate)) return false;
			if(!stream.ReadCompressed(ref defUnHurt)) return false;
			if(!stream.ReadCompressed(ref atkBasePoint)) return false;
			if(!stream.ReadCompressed(ref defBasePoint)) return false;
			if(!stream.ReadCompressed(ref walkDistance)) return false;
			if(!stream.ReadCompressed(ref destroyerUID)) return false;
			if(!stream.ReadCompressed(ref exp)) return false;
			if(!stream.ReadCompressed(ref coin)) return false;
			
			short hurtCount = 0;
			if(!stream.ReadCompressed(ref hurtCount)) return false;
			// A zero or negative count skips the loop and leaves the list as it was; a count over
			// 10000 makes the whole read fail before any element is created. For example, a count
			// of 3 reads three BattleHurtInfo records and appends them.
			if(hurtCount > 0){
				if(hurtCount > 10000) return false;
				for(short i = 0; i < hurtCount; ++i){
					BattleHurtInfo Info = new BattleHurtInfo();
					if(!Info.Unserialize(stream)) return false;
					hurtinfo.Add(Info);
				}
			}
			
			short honorCount = 0;
			if(!stream.ReadCompressed(ref honorCount)) return false;
			if(honorCount > 0){
				if(honorCount > 10000) return false;
				for(short i = 0; i < honorCount; ++i){
					HonorInfo Info = new HonorInfo();
					if(!Info.Unserialize(stream)) return false;
					honor.Add(Info);
				}
			}
			
			return true;
		}		
	}
}

/*
 * Holds a player's account-level values, such as identity, currencies, experience, current tank
 * and skill bytes, and converts them to and from a RakNet BitStream. Serialize and Unserialize
 * walk the fields in the same order, which is the wire layout; Unserialize stops at the first
 * failed read and returns false.
 */
namespace Struct{

	public class PlayerBaseInfo{
	
		public int uid;
		/// <summary>
		/// Created at declaration because Unserialize reads into this existing RakString instead of
		/// assigning a new one.
		/// </summary>
		public RakNet.RakString name = new RakNet.RakString();
		public int gold;
		public int coin;
		public int gExp;
		public int vip;
		public int curTankID;
		public int createTime;
		public int corpsID;
		public int guide;
		public int parking;
		public byte lightSkill;
		public byte middleSkill;
		public byte heavySkill;
		public int clanReward;
		
		public PlayerBaseInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			 stream.WriteCompressed(uid);
			stream.WriteCompressed(name);
			stream.WriteCompressed(gold);
			stream.WriteCompressed(coin);
			stream.WriteCompressed(gExp);
			// gExp and vip are ints here but a short and a byte in BattleGainsInfo, so the same
			// names go through different WriteCompressed overloads in the two structs.
			stream.WriteCompressed(vip);
			stream.WriteCompressed(curTankID);
			stream.WriteCompressed(createTime);
			stream.WriteCompressed(corpsID);
			stream.WriteCompressed(guide);
			stream.WriteCompressed(parking);
			stream.WriteCompressed(lightSkill);
			stream.WriteCompressed(middleSkill);
			stream.WriteCompressed(heavySkill);
			stream.WriteCompressed(clanReward);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid)) return false;
			if(!stream.ReadCompressed(name)) return false;
			if(!stream.ReadCompressed(ref gold)) return false;
			if(!stream.ReadCompressed(ref coin)) return false;
			if(!stream.ReadCompressed(ref gExp)) return false;
			if(!stream.ReadCompressed(ref vip)) return false;
			if(!stream.ReadCompressed(ref curTankID)) return false;
			if(!stream.ReadCompressed(ref createTime)) return false;
			if(!stream.ReadCompressed(ref corpsID)) return false;
			if(!stream.ReadCompressed(ref guide)) return false;
			if(!stream.ReadCompressed(ref parking)) return false;
			if(!stream.ReadCompressed(ref lightSkill)) return false;
			if(!stream.ReadCompressed(ref middleSkill)) return false;
			if(!stream.ReadCompressed(ref heavySkill)) return false;
			if(!stream.ReadCompressed(ref clanReward)) return false;
			return true;
		}
	}
}

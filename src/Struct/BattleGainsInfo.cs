/*
 * Carries one user's battle rewards and costs as plain public fields and moves them through a
 * RakNet BitStream. Serialize writes every field with WriteCompressed in declaration order, and
 * Unserialize reads them back in that same order, stopping at the first failed read and returning
 * false. Both sides must keep the field order and types matched, since the stream carries no field
 * tags.
 */
namespace Struct{

	public class BattleGainsInfo{

		public int userid;
		public int baseExp;
		public int baseCoin;
		public byte vip;
		public byte dailyExpRate;
		public byte dailyCoinRate;
		public byte tankExpRate;
		public byte tankCoinRate;
		
		public int exp;
		public int coin;
		
		public short gExp;
		public int pilotExp;
		public int clanExp;
		
		public int repairCoin;
		public int bulletCoin;
		public int supplyItemCoin;
		public int materialCoin;
		public int coatingCoin;
		
		public int realCoin;
		
		public BattleGainsInfo(){
		}
		
		/// <summary>
		/// Field order here is the wire layout; changing the order or a field's type (gExp is a
		/// short, for example) changes the bytes and must be mirrored in Unserialize.
		/// </summary>
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(userid);
			stream.WriteCompressed(baseExp);
			stream.WriteCompressed(baseCoin);
			stream.WriteCompressed(vip);
			stream.WriteCompressed(dailyExpRate);
			stream.WriteCompressed(dailyCoinRate);
			stream.WriteCompressed(tankExpRate);
			stream.WriteCompressed(tankCoinRate);
			
			stream.WriteCompressed(exp);
			stream.WriteCompressed(coin);
			
			stream.WriteCompressed(gExp);
			stream.WriteCompressed(pilotExp);
			stream.WriteCompressed(clanExp);
			
			stream.WriteCompressed(repairCoin);
			stream.WriteCompressed(bulletCoin);
			stream.WriteCompressed(supplyItemCoin);
			stream.WriteCompressed(materialCoin);
			stream.WriteCompressed(coatingCoin);
			
			stream.WriteCompressed(realCoin);
		}
		
		/// <summary>
		/// Returns false as soon as a read fails; fields read before that point keep their new
		/// values, so a failed call can leave the object partly overwritten.
		/// </summary>
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref userid)) return false;
			if(!stream.ReadCompressed(ref baseExp)) return false;
			if(!stream.ReadCompressed(ref baseCoin)) return false;
			if(!stream.ReadCompressed(ref vip)) return false;
			if(!stream.ReadCompressed(ref dailyExpRate)) return false;
			if(!stream.ReadCompressed(ref dailyCoinRate)) return false;
			if(!stream.ReadCompressed(ref tankExpRate)) return false;
			if(!stream.ReadCompressed(ref tankCoinRate)) return false;
			
			if(!stream.ReadCompressed(ref exp)) return false;
			if(!stream.ReadCompressed(ref coin)) return false;
			
			if(!stream.ReadCompressed(ref gExp)) return false;
			if(!stream.ReadCompressed(ref pilotExp)) return false;
			if(!stream.ReadCompressed(ref clanExp)) return false;
			
			if(!stream.ReadCompressed(ref repairCoin)) return false;
			if(!stream.ReadCompressed(ref bulletCoin)) return false;
			if(!stream.ReadCompressed(ref supplyItemCoin)) return false;
			if(!stream.ReadCompressed(ref materialCoin)) return false;
			if(!stream.ReadCompressed(ref coatingCoin)) return false;
			
			if(!stream.ReadCompressed(ref realCoin)) return false;
			
			return true;
		}
	}
}

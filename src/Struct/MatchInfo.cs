/*
 * Holds matchmaking parameters (four byte fields, then weight and win rate as ints) and moves them
 * through a RakNet BitStream in declaration order. Unserialize stops and returns false at the
 * first failed read. PlayerForBattle embeds one of these and serializes it right after its own
 * scalar fields.
 */
namespace Struct{

	public class MatchInfo{

		public byte level;
		public byte type;
		public byte minLevel;
		public byte maxLevel;
		public int weight;
		public int winRate;
		
		public MatchInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(level);
			stream.WriteCompressed(type);
			stream.WriteCompressed(minLevel);
			stream.WriteCompressed(maxLevel);
			stream.WriteCompressed(weight);
			stream.WriteCompressed(winRate);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref level))return false;
			if(!stream.ReadCompressed(ref type))return false;
			if(!stream.ReadCompressed(ref minLevel))return false;
			if(!stream.ReadCompressed(ref maxLevel))return false;
			if(!stream.ReadCompressed(ref weight))return false;
			if(!stream.ReadCompressed(ref winRate))return false;
			return true;
		}
	}
}

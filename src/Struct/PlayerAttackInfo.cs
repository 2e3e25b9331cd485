/*
 * Records a hit by uid, with a hit-area byte and integer x, y and z values, and moves them through
 * a RakNet BitStream in that order. Unserialize returns false at the first failed read.
 */
namespace Struct{

	public class PlayerAttackInfo{
		
		public int uid;
		public byte hitArea;
		public int x;
		public int y;
		public int z;
		
		public PlayerAttackInfo(){
			
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(uid);
			stream.WriteCompressed(hitArea);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid)) return false;
			if(!stream.ReadCompressed(ref hitArea)) return false;
			if(!stream.ReadCompressed(ref x)) return false;
			if(!stream.ReadCompressed(ref y)) return false;
			if(!stream.ReadCompressed(ref z)) return false;
			return true;
		}
	}
}

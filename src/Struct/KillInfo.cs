/*
 * Pairs a uid with a count and writes or reads both through a RakNet BitStream, uid first;
 * Unserialize returns false if either read fails.
 */
namespace Struct{

	public class KillInfo{

		public int uid;
		public int num;
		
		public KillInfo(){}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(uid);
			stream.WriteCompressed(num);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid))return false;
			if(!stream.ReadCompressed(ref num))return false;
			return true;
		}
	}
}

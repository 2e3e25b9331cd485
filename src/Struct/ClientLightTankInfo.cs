/*
 * Pairs an int uid with a byte value and writes or reads both, in that order, through a RakNet
 * BitStream; Unserialize returns false if either read fails.
 */
namespace Struct{

	public class ClientLightTankInfo{
	
		public int uid;
		public byte hideObject;
		
		public ClientLightTankInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(uid);
			stream.WriteCompressed(hideObject);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid)) return false;
			if(!stream.ReadCompressed(ref hideObject)) return false;
			return true;
		}
	}
}

/*
 * Request for minor command 46 of major command 1 carrying one int uid. Serialize writes it after
 * the header, and Unserialize reads only that int.
 */
namespace Message {
	public class SystemPlayerClanBaseInfoReq : System {
		public new const short MINOR_CMD = 46;
		public int uid;
		public SystemPlayerClanBaseInfoReq() {
			this.majorCmd = 1;
			this.minorCmd = 46;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)1);
			stream.WriteCompressed((short)46);
			stream.WriteCompressed(uid);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref uid))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Request for minor command 42 under major command 1, from base class System, with an int uid then
 * a RakString base64code. Unserialize fills the existing string object.
 */
using RakNet;

namespace Message {
	public class SystemAppaleRechargeReq : System {
		public new const short MINOR_CMD = 42;
		public int uid;
		public RakString base64code = new RakString();
		public SystemAppaleRechargeReq() {
			this.majorCmd = 1;
			this.minorCmd = 42;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)1);
			stream.WriteCompressed((short)42);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(base64code);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref uid))) {
				return false;
			}

			if (!(stream.ReadCompressed(base64code))) {
				return false;
			}


			return true;
		}
	
	}
}

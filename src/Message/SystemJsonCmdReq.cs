/*
 * Request for minor command 43 of major command 1 carrying one RakString, data. Serialize writes
 * it after the header, and Unserialize reads it into the existing object.
 */
using RakNet;

namespace Message {
	public class SystemJsonCmdReq : System {
		public new const short MINOR_CMD = 43;
		public RakString data = new RakString();
		public SystemJsonCmdReq() {
			this.majorCmd = 1;
			this.minorCmd = 43;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)1);
			stream.WriteCompressed((short)43);
			stream.WriteCompressed(data);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(data))) {
				return false;
			}


			return true;
		}
	
	}
}

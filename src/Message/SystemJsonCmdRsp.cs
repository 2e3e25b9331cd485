/*
 * Response for minor command 44 of major command 1 carrying one RakString, data. Serialize writes
 * it after the header, and Unserialize reads into the existing object.
 */
using RakNet;

namespace Message {
	public class SystemJsonCmdRsp : System {
		public new const short MINOR_CMD = 44;
		public RakString data = new RakString();
		public SystemJsonCmdRsp() {
			this.majorCmd = 1;
			this.minorCmd = 44;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)1);
			stream.WriteCompressed((short)44);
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

/*
 * Request for minor command 27 of major command 2 with instanceID then a RakString message.
 */
using RakNet;

namespace Message {
	public class BattleQuickTalkReq:Battle {
		public new const short MINOR_CMD = 27;
		public int instanceID;
		public RakString message = new RakString();
		public BattleQuickTalkReq() {
			this.majorCmd = 2;
			this.minorCmd = 27;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)27);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(message);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			// The string overload takes the RakString object itself, not a ref, and reads into
			// this existing instance.
			if (!(stream.ReadCompressed(message))) {
				return false;
			}


			return true;
		}
	
	}
}

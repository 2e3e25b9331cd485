/*
 * Response for minor command 28 of major command 2 with uid then a RakString message. Unserialize
 * reads the text into the existing message object and fails if either read fails.
 */
using RakNet;

namespace Message {
	public class BattleQuickTalkRsp:Battle {
		public new const short MINOR_CMD = 28;
		public int uid;
		public RakString message = new RakString();
		public BattleQuickTalkRsp() {
			this.majorCmd = 2;
			this.minorCmd = 28;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)28);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(message);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref uid))) {
				return false;
			}

			if (!(stream.ReadCompressed(message))) {
				return false;
			}


			return true;
		}
	
	}
}

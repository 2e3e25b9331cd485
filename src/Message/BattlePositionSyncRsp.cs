/*
 * Response for minor command 15 of major command 2 with uid followed by a nested
 * PlayerPositionSyncInfo. Serialize writes them after the header, and Unserialize fills the
 * existing posInfo instance.
 */
using Struct;

namespace Message {
	public class BattlePositionSyncRsp:Battle {
		public new const short MINOR_CMD = 15;
		public int uid;
		public PlayerPositionSyncInfo posInfo = new PlayerPositionSyncInfo();
		public BattlePositionSyncRsp() {
			this.majorCmd = 2;
			this.minorCmd = 15;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)15);
			stream.WriteCompressed(uid);
			posInfo.Serialize(stream);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref uid))) {
				return false;
			}

			if (!(posInfo.Unserialize(stream))) {
				return false;
			}


			return true;
		}
	
	}
}

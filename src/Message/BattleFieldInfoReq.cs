/*
 * Request for minor command 6 of major command 2 with an int instanceID and a long timestamp. The
 * 64-bit field uses the long overload on both sides, after the header that only Serialize writes.
 */
namespace Message {
	public class BattleFieldInfoReq:Battle {
		public new const short MINOR_CMD = 6;
		public int instanceID;
		public long timestamp;
		public BattleFieldInfoReq() {
			this.majorCmd = 2;
			this.minorCmd = 6;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)6);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(timestamp);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref timestamp))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Request for minor command 7 of major command 2 with instanceID then uid. Serialize writes the
 * command header first, and Unserialize reads the two ints in that order, failing on the first bad
 * read.
 */
namespace Message {
	public class BattleOnLoadCompleteReq:Battle {
		public new const short MINOR_CMD = 7;
		public int instanceID;
		public int uid;
		public BattleOnLoadCompleteReq() {
			this.majorCmd = 2;
			this.minorCmd = 7;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)7);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(uid);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref uid))) {
				return false;
			}


			return true;
		}
	
	}
}

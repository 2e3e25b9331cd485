/*
 * Same layout as minor command 25, with one int score, but sent as minor command 26 of major
 * command 2. Only the minor command tells the two apart on the wire.
 */
namespace Message {
	public class BattleCaptureDefScoreRsp:Battle {
		public new const short MINOR_CMD = 26;
		public int score;
		public BattleCaptureDefScoreRsp() {
			this.majorCmd = 2;
			this.minorCmd = 26;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)26);
			stream.WriteCompressed(score);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref score))) {
				return false;
			}


			return true;
		}
	
	}
}

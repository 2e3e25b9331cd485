/*
 * Response for minor command 25 of major command 2 carrying one int score. Serialize writes it
 * after the command header, while Unserialize reads only the score.
 */
namespace Message {
	public class BattleCaptureAtkScoreRsp:Battle {
		public new const short MINOR_CMD = 25;
		public int score;
		public BattleCaptureAtkScoreRsp() {
			this.majorCmd = 2;
			this.minorCmd = 25;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)25);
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

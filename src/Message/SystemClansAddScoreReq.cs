/*
 * Request for minor command 45 of major command 1 carrying one int score. Serialize writes it
 * after the header, and Unserialize reads only that int.
 */
namespace Message {
	public class SystemClansAddScoreReq : System {
		public new const short MINOR_CMD = 45;
		public int score;
		public SystemClansAddScoreReq() {
			this.majorCmd = 1;
			this.minorCmd = 45;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)1);
			stream.WriteCompressed((short)45);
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

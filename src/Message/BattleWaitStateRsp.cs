/*
 * Response for minor command 9 of major command 2 carrying one int, remainTime. Serialize writes
 * it after the header, and Unserialize reads only that int.
 */
namespace Message {
	public class BattleWaitStateRsp:Battle {
		public new const short MINOR_CMD = 9;
		public int remainTime;
		public BattleWaitStateRsp() {
			this.majorCmd = 2;
			this.minorCmd = 9;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)9);
			stream.WriteCompressed(remainTime);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref remainTime))) {
				return false;
			}


			return true;
		}
	
	}
}

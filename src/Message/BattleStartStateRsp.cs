/*
 * Response for minor command 10 of major command 2 with no fields. Serialize writes only the
 * header, and Unserialize returns true without reading.
 */
namespace Message {
	public class BattleStartStateRsp:Battle {
		public new const short MINOR_CMD = 10;
		public BattleStartStateRsp() {
			this.majorCmd = 2;
			this.minorCmd = 10;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)10);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {

			return true;
		}
	
	}
}

/*
 * Response for minor command 11 of major command 2 with two bytes, winGroup then winType.
 * Serialize writes them after the command header, and Unserialize reads only those two bytes in
 * that order.
 */
namespace Message {
	public class BattleFinishedStateRsp:Battle {
		public new const short MINOR_CMD = 11;
		public byte winGroup;
		public byte winType;
		public BattleFinishedStateRsp() {
			this.majorCmd = 2;
			this.minorCmd = 11;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)11);
			stream.WriteCompressed(winGroup);
			stream.WriteCompressed(winType);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref winGroup))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref winType))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Response for minor command 22 of major command 2 carrying one int, lightUid. Serialize writes it
 * after the command header, and Unserialize reads only that int.
 */
namespace Message {
	public class BattleLightTankRsp:Battle {
		public new const short MINOR_CMD = 22;
		public int lightUid;
		public BattleLightTankRsp() {
			this.majorCmd = 2;
			this.minorCmd = 22;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)22);
			stream.WriteCompressed(lightUid);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref lightUid))) {
				return false;
			}


			return true;
		}
	
	}
}

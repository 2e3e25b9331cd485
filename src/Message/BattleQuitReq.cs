/*
 * Request for minor command 16 of major command 2 carrying only instanceID. Serialize writes it
 * after the command header, and Unserialize reads only that int.
 */
namespace Message {
	public class BattleQuitReq:Battle {
		public new const short MINOR_CMD = 16;
		public int instanceID;
		public BattleQuitReq() {
			this.majorCmd = 2;
			this.minorCmd = 16;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)16);
			stream.WriteCompressed(instanceID);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Request for minor command 2 of major command 2 with instanceID then type. Serialize writes the
 * command header first, and Unserialize reads only the two ints, returning false if either read
 * fails.
 */
namespace Message {
	public class BattleChangeBulletReq:Battle {
		public new const short MINOR_CMD = 2;
		public int instanceID;
		public int type;
		public BattleChangeBulletReq() {
			this.majorCmd = 2;
			this.minorCmd = 2;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)2);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(type);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref type))) {
				return false;
			}


			return true;
		}
	
	}
}

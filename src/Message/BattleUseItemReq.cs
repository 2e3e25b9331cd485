/*
 * Request for minor command 18 of major command 2 with instanceID then itemid. Serialize writes
 * both after the header, and Unserialize reads them back in that order.
 */
namespace Message {
	public class BattleUseItemReq:Battle {
		public new const short MINOR_CMD = 18;
		public int instanceID;
		public int itemid;
		public BattleUseItemReq() {
			this.majorCmd = 2;
			this.minorCmd = 18;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)18);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(itemid);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref itemid))) {
				return false;
			}


			return true;
		}
	
	}
}

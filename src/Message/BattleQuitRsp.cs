/*
 * Response for minor command 17 of major command 2 with no payload beyond the command header.
 */
namespace Message {
	public class BattleQuitRsp:Battle {
		public new const short MINOR_CMD = 17;
		public BattleQuitRsp() {
			this.majorCmd = 2;
			this.minorCmd = 17;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)17);
		}
	
	
		/// <summary>
		/// There is nothing to read, so this returns true without touching the stream.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {

			return true;
		}
	
	}
}

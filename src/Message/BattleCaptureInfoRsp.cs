/*
 * Response for minor command 24 of major command 2 with four ints in the order score0, count0,
 * score1, count1. Unserialize reads them in that order without the header and fails at the first
 * read that fails.
 */
namespace Message {
	public class BattleCaptureInfoRsp:Battle {
		public new const short MINOR_CMD = 24;
		public int score0;
		public int count0;
		public int score1;
		public int count1;
		public BattleCaptureInfoRsp() {
			this.majorCmd = 2;
			this.minorCmd = 24;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)24);
			stream.WriteCompressed(score0);
			stream.WriteCompressed(count0);
			stream.WriteCompressed(score1);
			stream.WriteCompressed(count1);
		}
	
	
		/// <summary>
		/// A failure partway leaves the pairs half updated, for example score0 set while count0
		/// keeps its old value.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref score0))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref count0))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref score1))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref count1))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Request for minor command 4 of major command 2 with nine ints: aiID, instanceID, the
 * dirX/dirY/dirZ triple, the x/y/z triple, and timestamp. Both methods walk them in that order.
 */
namespace Message {
	public class PlayerFireReq:Battle {
		public new const short MINOR_CMD = 4;
		public int aiID;
		public int instanceID;
		public int dirX;
		public int dirY;
		public int dirZ;
		public int x;
		public int y;
		public int z;
		/// <summary>
		/// Unlike the long timestamp in BattleFieldInfoReq, this one is a 32-bit int on the wire.
		/// </summary>
		public int timestamp;
		public PlayerFireReq() {
			this.majorCmd = 2;
			this.minorCmd = 4;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)4);
			stream.WriteCompressed(aiID);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(dirX);
			stream.WriteCompressed(dirY);
			stream.WriteCompressed(dirZ);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
			stream.WriteCompressed(timestamp);
		}
	
	
		/// <summary>
		/// Stops at the first failed read, and the fields after it keep their previous values.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref aiID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref dirX))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref dirY))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref dirZ))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref x))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref y))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref z))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref timestamp))) {
				return false;
			}


			return true;
		}
	
	}
}

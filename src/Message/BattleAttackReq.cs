/*
 * Request for minor command 12 of major command 2 with twelve scalar fields, written and read in
 * one fixed order. Serialize puts the byte major and short minor command header before them, and
 * Unserialize does not read that header, so the caller must already have consumed it.
 */
namespace Message {
	public class BattleAttackReq:Battle {
		/// <summary>
		/// Hides the base constant, so it must agree with both the minorCmd set in the constructor
		/// and the literal Serialize writes.
		/// </summary>
		public new const short MINOR_CMD = 12;
		public int instanceID;
		public int aiID;
		public byte bulletType;
		public int bulletFlightDistance;
		public int targetID;
		public byte hitArea;
		public int x;
		public int y;
		public int z;
		public int bulletOrder;
		public byte objectType;
		public int angle;
		public BattleAttackReq() {
			this.majorCmd = 2;
			this.minorCmd = 12;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)12);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(aiID);
			stream.WriteCompressed(bulletType);
			stream.WriteCompressed(bulletFlightDistance);
			stream.WriteCompressed(targetID);
			stream.WriteCompressed(hitArea);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
			stream.WriteCompressed(bulletOrder);
			stream.WriteCompressed(objectType);
			stream.WriteCompressed(angle);
		}
	
	
		/// <summary>
		/// Reads in exactly the order Serialize writes and stops at the first failed read. Fields
		/// read before that hold new values, and later ones keep their old ones.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref aiID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletType))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletFlightDistance))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref targetID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref hitArea))) {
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

			if (!(stream.ReadCompressed(ref bulletOrder))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref objectType))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref angle))) {
				return false;
			}


			return true;
		}
	
	}
}

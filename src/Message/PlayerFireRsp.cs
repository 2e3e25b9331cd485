/*
 * Response for minor command 5 of major command 2 with twelve fields: eight ints, then bulletType
 * as a byte, bulletNum as a short, and bulletSpeed and bulletOrder as ints.
 */
namespace Message {
	public class PlayerFireRsp:Battle {
		public new const short MINOR_CMD = 5;
		public int attackerId;
		public int dirX;
		public int dirY;
		public int dirZ;
		public int x;
		public int y;
		public int z;
		public int timestamp;
		public byte bulletType;
		/// <summary>
		/// Declared as a short, so it uses the short overload on both sides. Widening it means
		/// changing Serialize and Unserialize together.
		/// </summary>
		public short bulletNum;
		public int bulletSpeed;
		public int bulletOrder;
		public PlayerFireRsp() {
			this.majorCmd = 2;
			this.minorCmd = 5;
		}	

		/// <summary>
		/// The field order after the header must stay identical to Unserialize, because nothing in
		/// the stream marks which field is which.
		/// </summary>
		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)5);
			stream.WriteCompressed(attackerId);
			stream.WriteCompressed(dirX);
			stream.WriteCompressed(dirY);
			stream.WriteCompressed(dirZ);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
			stream.WriteCompressed(timestamp);
			stream.WriteCompressed(bulletType);
			stream.WriteCompressed(bulletNum);
			stream.WriteCompressed(bulletSpeed);
			stream.WriteCompressed(bulletOrder);
		}
	
	
		/// <summary>
		/// Each read returns false on failure, leaving the later fields unchanged.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref attackerId))) {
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

			if (!(stream.ReadCompressed(ref bulletType))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletNum))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletSpeed))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletOrder))) {
				return false;
			}


			return true;
		}
	
	}
}

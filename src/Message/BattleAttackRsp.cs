/*
 * Response for minor command 13 of major command 2 with eleven scalar fields. Serialize writes the
 * command header and then the fields, and Unserialize starts directly at attackerID, so the stream
 * must already be past the header.
 */
namespace Message {
	public class BattleAttackRsp:Battle {
		public new const short MINOR_CMD = 13;
		public int attackerID;
		public byte bulletType;
		public int targetID;
		public byte hitArea;
		public int x;
		public int y;
		public int z;
		public int Hp;
		public int damage;
		public byte shootType;
		public byte objectType;
		public BattleAttackRsp() {
			this.majorCmd = 2;
			this.minorCmd = 13;
		}	

		/// <summary>
		/// Each field's declared type picks the WriteCompressed overload, so a type change here
		/// must be matched in Unserialize.
		/// </summary>
		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)13);
			stream.WriteCompressed(attackerID);
			stream.WriteCompressed(bulletType);
			stream.WriteCompressed(targetID);
			stream.WriteCompressed(hitArea);
			stream.WriteCompressed(x);
			stream.WriteCompressed(y);
			stream.WriteCompressed(z);
			stream.WriteCompressed(Hp);
			stream.WriteCompressed(damage);
			stream.WriteCompressed(shootType);
			stream.WriteCompressed(objectType);
		}
	
	
		/// <summary>
		/// Returns false at the first failed read, leaving every later field as it was before the
		/// call.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref attackerID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref bulletType))) {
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

			if (!(stream.ReadCompressed(ref Hp))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref damage))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref shootType))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref objectType))) {
				return false;
			}


			return true;
		}
	
	}
}

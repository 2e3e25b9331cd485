/*
 * Battle-derived message, major 2 and minor 43, carrying six values: three ints, a byte type and
 * two more ints. Serialize writes the header and then the fields. Unserialize reads the fields
 * alone, from a stream positioned after the header.
 */
using RakNet;

namespace Message
{
	public class BattleHurtTipsRsp : Battle
	{
		public const short MINOR_CMD = 43;
		public int hurt;
		public int resist;
		public int assist;
		public byte type;
		public int value;
		public int uid;
		
		public BattleHurtTipsRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 43;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)43);
			stream.WriteCompressed (hurt);
			stream.WriteCompressed (resist);
			stream.WriteCompressed (assist);
			stream.WriteCompressed (type);
			stream.WriteCompressed (value);
			stream.WriteCompressed (uid);
		}
		
		/// <summary>
		/// Stops at the first failed read and returns false; any fields read before it have already
		/// been overwritten.
		/// </summary>
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref hurt)) {
				return false;
			}
			if (!stream.ReadCompressed (ref resist)) {
				return false;
			}
			if (!stream.ReadCompressed (ref assist)) {
				return false;
			}
			if (!stream.ReadCompressed (ref type)) {
				return false;
			}
			if (!stream.ReadCompressed (ref value)) {
				return false;
			}
			if (!stream.ReadCompressed (ref uid)) {
				return false;
			}
			return true;
		}
		
	}
}

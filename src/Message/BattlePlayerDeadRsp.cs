/*
 * Battle-derived message with major 2 and minor 32, carrying two uids and a byte type. Serialize
 * writes the header and then the fields. Unserialize reads the fields only, in the same order.
 */
using RakNet;

namespace Message
{
	public class BattlePlayerDeadRsp : Battle
	{
		public const short MINOR_CMD = 32;
		public int deadUid;
		public int killUid;
		public byte type;
		
		public BattlePlayerDeadRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 32;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)32);
			stream.WriteCompressed (deadUid);
			stream.WriteCompressed (killUid);
			stream.WriteCompressed (type);
		}
		
		/// <summary>
		/// Returns false at the first failed read, with any earlier fields already set.
		/// </summary>
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref deadUid)) {
				return false;
			}
			if (!stream.ReadCompressed (ref killUid)) {
				return false;
			}
			if (!stream.ReadCompressed (ref type)) {
				return false;
			}
			return true;
		}
		
	}
}

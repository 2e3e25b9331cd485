/*
 * Battle-derived message with major 2 and minor 39, holding only an instance ID. Serialize writes
 * the header before the ID, while Unserialize reads just the ID from a stream already past the
 * header.
 */
using RakNet;

namespace Message
{
	public class BattleNotExistsRsp : Battle
	{
		public const short MINOR_CMD = 39;
		public int instanceID;
		
		public BattleNotExistsRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 39;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)39);
			stream.WriteCompressed (instanceID);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			return true;
		}
		
	}
}

/*
 * Battle-derived message with major 2 and minor 29, holding an instance ID and a message ID.
 * Serialize writes the header before both ints. Unserialize reads the two ints in that order,
 * starting after the header.
 */
using RakNet;

namespace Message
{
	public class BattleQuickNotifyReq : Battle
	{
		public const short MINOR_CMD = 29;
		public int instanceID;
		public int messageID;
		
		public BattleQuickNotifyReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 29;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)29);
			stream.WriteCompressed (instanceID);
			stream.WriteCompressed (messageID);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref messageID)) {
				return false;
			}
			return true;
		}
		
	}
}

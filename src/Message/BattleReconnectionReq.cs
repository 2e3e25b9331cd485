/*
 * Battle-derived message, major 2 and minor 38, whose only payload is an instance ID. Serialize
 * writes the header first, and Unserialize reads just the ID from a stream past the header.
 */
using RakNet;

namespace Message
{
	public class BattleReconnectionReq : Battle
	{
		public const short MINOR_CMD = 38;
		public int instanceID;
		
		public BattleReconnectionReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 38;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)38);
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

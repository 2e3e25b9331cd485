/*
 * Battle-derived message, major 2 and minor 45, carrying an instance ID and a one-byte flag.
 * Serialize writes the header, the ID and the flag. Unserialize reads the ID then the flag and
 * expects the header to be consumed already.
 */
using RakNet;

namespace Message
{
	public class BattlePlayerActiveReq : Battle
	{
		public const short MINOR_CMD = 45;
		public int instanceID;
		public byte flag;
		
		public BattlePlayerActiveReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 45;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)45);
			stream.WriteCompressed (instanceID);
			stream.WriteCompressed (flag);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref flag)) {
				return false;
			}
			return true;
		}
		
	}
}

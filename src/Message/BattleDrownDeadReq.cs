/*
 * Battle-derived message with major 2 and minor 42, holding an instance ID and one uid. Serialize
 * emits the header and then both ints. Unserialize reads only the ints and assumes the header was
 * already consumed.
 */
using RakNet;

namespace Message
{
	public class BattleDrownDeadReq : Battle
	{
		public const short MINOR_CMD = 42;
		public int instanceID;
		public int uid;
		
		public BattleDrownDeadReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 42;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)42);
			stream.WriteCompressed (instanceID);
			stream.WriteCompressed (uid);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref uid)) {
				return false;
			}
			return true;
		}
		
	}
}

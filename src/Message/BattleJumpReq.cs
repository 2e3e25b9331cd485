/*
 * Battle-derived message with major 2 and minor 41, carrying an instance ID, a uid and a height.
 * Serialize writes the header first. Unserialize reads the three ints in the same order and
 * expects the header to be consumed already.
 */
using RakNet;

namespace Message
{
	public class BattleJumpReq : Battle
	{
		public const short MINOR_CMD = 41;
		public int instanceID;
		public int uid;
		public int height;
		
		public BattleJumpReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 41;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)41);
			stream.WriteCompressed (instanceID);
			stream.WriteCompressed (uid);
			stream.WriteCompressed (height);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref uid)) {
				return false;
			}
			if (!stream.ReadCompressed (ref height)) {
				return false;
			}
			return true;
		}
		
	}
}

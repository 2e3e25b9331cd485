/*
 * Battle-derived message, major command 2 and minor 40, carrying an instance ID, two uids, a speed
 * and two byte positions. Serialize writes the header and then the fields. Unserialize reads only
 * the fields, in the same order, from a stream already past the header.
 */
using RakNet;

namespace Message
{
	public class BattleCollideReq : Battle
	{
		public const short MINOR_CMD = 40;
		public int instanceID;
		public int uid0;
		public int uid1;
		public short speed;
		public byte pos0;
		public byte pos1;
		
		public BattleCollideReq ()
		{
			this.majorCmd = 2;
			this.minorCmd = 40;
		}
		
		public override void Serialize (BitStream stream)
		{
			// The header is written from literals rather than from majorCmd and minorCmd. Changing
			// the minor number therefore means editing MINOR_CMD, the constructor and this line
			// together.
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)40);
			stream.WriteCompressed (instanceID);
			stream.WriteCompressed (uid0);
			stream.WriteCompressed (uid1);
			stream.WriteCompressed (speed);
			stream.WriteCompressed (pos0);
			stream.WriteCompressed (pos1);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref instanceID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref uid0)) {
				return false;
			}
			if (!stream.ReadCompressed (ref uid1)) {
				return false;
			}
			if (!stream.ReadCompressed (ref speed)) {
				return false;
			}
			if (!stream.ReadCompressed (ref pos0)) {
				return false;
			}
			if (!stream.ReadCompressed (ref pos1)) {
				return false;
			}
			return true;
		}
		
	}
}

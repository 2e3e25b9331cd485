/*
 * Logic-derived message with major 3 and minor 2, carrying three ints in the wire order pos, id,
 * tankid. Serialize writes the header and then the ints. Unserialize reads them in that same
 * order, so the two methods must be changed together.
 */
using Struct;
using RakNet;

namespace Message
{
	public class TankComponentDevReq : Logic
	{
		public const short MINOR_CMD = 2;
		public int pos;
		public int id;
		public int tankid;
		
		public TankComponentDevReq ()
		{
			this.majorCmd = 3;
			this.minorCmd = 2;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)2);
			stream.WriteCompressed (pos);
			stream.WriteCompressed (id);
			stream.WriteCompressed (tankid);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref pos)) {
				return false;
			}
			if (!stream.ReadCompressed (ref id)) {
				return false;
			}
			if (!stream.ReadCompressed (ref tankid)) {
				return false;
			}
			return true;
		}
		
	}
}

/*
 * Logic-derived message, major 3 and minor 4, carrying pos then id. Serialize writes the header
 * and both ints. Unserialize reads the two ints in that order from a stream already past the
 * header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentUpgradeReq : Logic
	{
		public const short MINOR_CMD = 4;
		public int pos;
		public int id;
		
		public TankComponentUpgradeReq ()
		{
			this.majorCmd = 3;
			this.minorCmd = 4;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)4);
			stream.WriteCompressed (pos);
			stream.WriteCompressed (id);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref pos)) {
				return false;
			}
			if (!stream.ReadCompressed (ref id)) {
				return false;
			}
			return true;
		}
		
	}
}

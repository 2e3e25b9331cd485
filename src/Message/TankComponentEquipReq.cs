/*
 * Logic-derived message with major 3 and minor 6, carrying three ints in the wire order tankid,
 * pos, id. Serialize writes the header before them. Unserialize reads the three in that order from
 * a stream past the header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentEquipReq : Logic
	{
		public const short MINOR_CMD = 6;
		public int tankid;
		public int pos;
		public int id;
		
		public TankComponentEquipReq ()
		{
			this.majorCmd = 3;
			this.minorCmd = 6;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)6);
			stream.WriteCompressed (tankid);
			stream.WriteCompressed (pos);
			stream.WriteCompressed (id);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref tankid)) {
				return false;
			}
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

/*
 * Logic-derived message, major 3 and minor 7, whose payload has the same layout as the equip
 * request: tankid, pos, id. Serialize writes the header first, and Unserialize reads just the
 * three ints in order.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentEquipRsp : Logic
	{
		public const short MINOR_CMD = 7;
		public int tankid;
		public int pos;
		public int id;
		
		public TankComponentEquipRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 7;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)7);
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

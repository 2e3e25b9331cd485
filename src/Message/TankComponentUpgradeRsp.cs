/*
 * Logic-derived message with major 3 and minor 5, whose wire layout is pos, an IDLevel info, then
 * state, which differs from the declaration order. Serialize writes the header and these three
 * parts. Unserialize reads them in the same sequence after the header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentUpgradeRsp : Logic
	{
		public const short MINOR_CMD = 5;
		public int pos;
		public int state;
		public Struct.IDLevel info = new Struct.IDLevel ();
		
		public TankComponentUpgradeRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 5;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)5);
			stream.WriteCompressed (pos);
			info.Serialize (stream);
			stream.WriteCompressed (state);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref pos)) {
				return false;
			}
			if (!info.Unserialize (stream)) {
				return false;
			}
			if (!stream.ReadCompressed (ref state)) {
				return false;
			}
			return true;
		}
		
	}
}

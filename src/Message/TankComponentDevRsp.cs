/*
 * Logic-derived message, major 3 and minor 3. On the wire the order is pos, then the IDLevel info,
 * then state, which differs from the order the fields are declared in. Serialize and Unserialize
 * both follow the wire order after the header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentDevRsp : Logic
	{
		public const short MINOR_CMD = 3;
		public int pos;
		public int state;
		public Struct.IDLevel info = new Struct.IDLevel ();
		
		public TankComponentDevRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 3;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)3);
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

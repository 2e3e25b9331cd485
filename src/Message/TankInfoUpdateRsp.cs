/*
 * Logic-derived message, major 3 and minor 8, wrapping one TankInfo. Serialize writes the header
 * and then the tank's own serialization. Unserialize fills the existing tank object from a stream
 * past the header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class TankInfoUpdateRsp : Logic
	{
		public const short MINOR_CMD = 8;
		public Struct.TankInfo tank = new Struct.TankInfo ();
		
		public TankInfoUpdateRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 8;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)8);
			tank.Serialize (stream);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!tank.Unserialize (stream)) {
				return false;
			}
			return true;
		}
		
	}
}

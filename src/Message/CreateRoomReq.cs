/*
 * Logic-derived message, major 3 and minor 12, with a single int type. Serialize writes the header
 * first, and Unserialize reads only the int from a stream past the header.
 */
using Struct;
using RakNet;
namespace Message
{
	public class CreateRoomReq : Logic
	{
		public const short MINOR_CMD = 12;
		public int type;
		
		public CreateRoomReq ()
		{
			this.majorCmd = 3;
			this.minorCmd = 12;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)12);
			stream.WriteCompressed (type);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref type)) {
				return false;
			}
			return true;
		}
		
	}
}

/*
 * Logic-derived message with major 3 and minor 10, carrying a single int id. Serialize writes the
 * header, but Unserialize does not read it and takes just the id.
 */
using Struct;
using RakNet;
namespace Message
{
	public class ChangeBattleTankRsp : Logic
	{
		public const short MINOR_CMD = 10;
		public int id;
		
		public ChangeBattleTankRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 10;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)10);
			stream.WriteCompressed (id);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref id)) {
				return false;
			}
			return true;
		}
		
	}
}

/*
 * Command 3/40 message carrying one short type. Serialize writes the header and then the short;
 * Unserialize reads only the short, so the header must be read first.
 */
using RakNet;

namespace Message
{
	public class MatchingStopReq : Message.Logic
	{
        public const short MINOR_CMD = 40;
		public short type = 0;
		public MatchingStopReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 40;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)40);
            stream.WriteCompressed((short)this.type);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.type))
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Command 3/38 message carrying one short type. Serialize writes the header and the short;
 * Unserialize reads only the short, after the header has been consumed.
 */
using RakNet;

namespace Message
{
	public class QuickMatchReq : Message.Logic
	{
        public const short MINOR_CMD = 38;
		public short type = 0;
		public QuickMatchReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 38;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)38);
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

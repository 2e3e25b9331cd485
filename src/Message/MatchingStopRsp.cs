/*
 * Command 3/41 message carrying one short type. Serialize emits the header and the short, and
 * Unserialize reads back just the short once the header is off the stream.
 */
using RakNet;

namespace Message
{
	public class MatchingStopRsp : Message.Logic {
        public const short MINOR_CMD = 41;
		public short type = 0;
		public MatchingStopRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 41;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)41);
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

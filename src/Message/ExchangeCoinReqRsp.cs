/*
 * Command 3/36 message holding one int count. Serialize writes the header and the count;
 * Unserialize reads only the count, after the header has already been consumed.
 */
using RakNet;

namespace Message
{
	public class ExchangeCoinReqRsp : Message.Logic {
        public const short MINOR_CMD = 36;
		public int count = 0;
		public ExchangeCoinReqRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 36;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)36);
            stream.WriteCompressed((int)this.count);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.count))
			{
				return false;
			}
			return true;
		}
	}
}

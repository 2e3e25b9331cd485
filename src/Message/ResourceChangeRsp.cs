/*
 * Command 3/30 message holding a byte type, an int curValue and an int reason. Serialize writes
 * the header and these three fields in that order. Unserialize reads them back in the same order
 * and stops with false at the first read that fails.
 */
using RakNet;

namespace Message
{
	public class ResourceChangeRsp : Message.Logic {
        public const short MINOR_CMD = 30;
		public byte type = 0;
		public int curValue = 0;
		public int reason = 0;
		public ResourceChangeRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 30;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)30);
            stream.WriteCompressed((byte)this.type);
            stream.WriteCompressed((int)this.curValue);
            stream.WriteCompressed((int)this.reason);
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.type))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.curValue))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.reason))
			{
				return false;
			}
			return true;
		}
	}
}

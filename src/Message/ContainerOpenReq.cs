/*
 * Command 3/51 message carrying one byte type. Serialize writes the header and then the byte;
 * Unserialize reads only the byte, so the header must already be off the stream.
 */
using RakNet;

namespace Message
{
	public class ContainerOpenReq : Message.Logic
	{
        public const short MINOR_CMD = 51;
		public byte type = 0;
		public ContainerOpenReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 51;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)51);
            stream.WriteCompressed((byte)this.type);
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

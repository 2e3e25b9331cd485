/*
 * Command 3/47 message carrying one byte id. Serialize writes the header and the byte, and
 * Unserialize reads back only the byte, after the header has been consumed elsewhere.
 */
using RakNet;

namespace Message
{
	public class DailyTaskListReq : Message.Logic
	{
        public const short MINOR_CMD = 47;
		public byte id = 0;
		public DailyTaskListReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 47;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)47);
            stream.WriteCompressed((byte)this.id);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.id))
			{
				return false;
			}
			return true;
		}
	}
}

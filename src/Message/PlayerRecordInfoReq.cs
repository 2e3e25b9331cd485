/*
 * Command 3/32 message carrying one int uid. Serialize writes the header and then uid, and
 * Unserialize reads just the uid because the header must already have been read.
 */
using RakNet;

namespace Message
{
	public class PlayerRecordInfoReq : Message.Logic
	{
        public const short MINOR_CMD = 32;
		public int   uid = 0;
		public PlayerRecordInfoReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 32;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)32);
            stream.WriteCompressed((int)uid);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.uid))
			{
				return false;
			}
			return true;
		}
	}
}

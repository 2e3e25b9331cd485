/*
 * Command 3/46 message holding one int guide value. Serialize writes the header and the int;
 * Unserialize reads only the int, after the header has already been consumed.
 */
using RakNet;

namespace Message
{
	public class PlayerGuideReq : Message.Logic
	{
        public const short MINOR_CMD = 46;
		public int guide = 0;
		public PlayerGuideReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 46;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)46);
            stream.WriteCompressed((int)this.guide);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.guide))
			{
				return false;
			}
			return true;
		}
	}
}

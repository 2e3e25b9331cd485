/*
 * Command 3/45 message holding one int id. Serialize writes the header followed by the id;
 * Unserialize reads just the id and expects the header to have been consumed already.
 */
using RakNet;

namespace Message
{
	public class BuyVipReqRsp : Message.Logic
	{
        public const short MINOR_CMD = 45;
		public int id = 0;
		public BuyVipReqRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 45;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)45);
            stream.WriteCompressed((int)this.id);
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

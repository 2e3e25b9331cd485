/*
 * Command 3/50 message holding one int id. Serialize writes the header and then the id, while
 * Unserialize reads only the id, so the header must be read from the stream first.
 */
using RakNet;

namespace Message
{
	public class BuyParkingReqRsp : Message.Logic
	{
        public const short MINOR_CMD = 50;
		public int id = 0;
		public BuyParkingReqRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 50;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)50);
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

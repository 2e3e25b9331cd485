/*
 * Command 3/21 message holding battleid followed by roomid, both ints. Serialize writes the header
 * and then that pair in this order, and Unserialize reads the pair back in the same order.
 */
using RakNet;

namespace Message
{
	public class RoomChangeMapReq : Message.Logic
	{
        public const short MINOR_CMD = 21;
		public int battleid = 0;
		public int roomid = 0;
		public RoomChangeMapReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 21;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)21);
            stream.WriteCompressed((int)this.battleid);
            stream.WriteCompressed((int)this.roomid);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.battleid))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.roomid))
			{
				return false;
			}
			return true;
		}
	}
}

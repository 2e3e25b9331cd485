/*
 * Command 3/20 message holding an int roomid followed by an int index. Serialize writes the header
 * and then both ints; Unserialize reads roomid before index, so swapping either side would mix the
 * two values.
 */
using RakNet;

namespace Message
{
	public class RoomChangeIndexReq : Message.Logic
	{
        public const short MINOR_CMD = 20;
		public int roomid = 0;
		public int index = 0;
		public RoomChangeIndexReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 20;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)20);
            stream.WriteCompressed((int)this.roomid);
            stream.WriteCompressed((int)this.index);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.roomid))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.index))
			{
				return false;
			}
			return true;
		}
	}
}

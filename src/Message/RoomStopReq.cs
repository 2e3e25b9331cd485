/*
 * Command 3/24 message holding one int roomid. Serialize writes the header and the room id;
 * Unserialize reads only the room id, so the header must be read beforehand.
 */
using RakNet;

namespace Message
{
	public class RoomStopReq : Message.Logic
	{
        public const short MINOR_CMD = 24;
		public int roomid = 0;
		public RoomStopReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 24;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)24);
            stream.WriteCompressed((int)this.roomid);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.roomid))
			{
				return false;
			}
			return true;
		}
	}
}

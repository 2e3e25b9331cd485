/*
 * Command 3/23 message holding one int roomid. Serialize emits the header and the room id, and
 * Unserialize reads back just the room id.
 */
using RakNet;

namespace Message
{
	public class RoomStartReq : Message.Logic
	{
        public const short MINOR_CMD = 23;
		public int roomid = 0;
		public RoomStartReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 23;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)23);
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

/*
 * Command 3/27 message holding one int roomid. Serialize writes the header and the room id;
 * Unserialize reads only the room id, so the header must already be off the stream.
 */
using RakNet;

namespace Message
{
	public class RoomReadyReq : Message.Logic
	{
        public const short MINOR_CMD = 27;
		public int roomid = 0;
		public RoomReadyReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 27;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)27);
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

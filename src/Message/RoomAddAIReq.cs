/*
 * Command 3/26 message carrying one int roomid. Serialize writes the header and the room id;
 * Unserialize reads only the room id, so the header must already have been read.
 */
using RakNet;

namespace Message
{
	public class RoomAddAIReq : Message.Logic
	{
        public const short MINOR_CMD = 26;
		public int roomid = 0;
		public RoomAddAIReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 26;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)26);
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

/*
 * Command 3/42 message carrying an int room id and a RakString body. Serialize writes the header,
 * the room id and then the content, and Unserialize reads the room id and content in that same
 * order. The content is read into the existing RakString instance.
 */
using RakNet;

namespace Message
{
	public class ChatRoomReq : Message.Logic
	{
        public const short MINOR_CMD = 42;
		public int roomid = 0;
		public RakString content = new RakString ();
		public ChatRoomReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 42;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)42);
            stream.WriteCompressed((int)this.roomid);
            stream.WriteCompressed(this.content);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.roomid))
			{
				return false;
			}
			if(!stream.ReadCompressed(this.content))
			{
				return false;
			}
			return true;
		}
	}
}

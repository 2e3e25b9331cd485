/*
 * Command 3/43 message wrapping a single ChatContentInfo. After the header, all encoding and
 * decoding is handed to that struct's own Serialize and Unserialize, and a failure there fails the
 * whole message.
 */
using RakNet;

namespace Message
{
	public class ChatRoomRsp : Message.Logic {
        public const short MINOR_CMD = 43;
		public Struct.ChatContentInfo info = new Struct.ChatContentInfo ();
		public ChatRoomRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 43;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)43);
			this.info.Serialize(stream);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!this.info.Unserialize(stream))
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Command 3/17 message wrapping one RoomPlayerInfo. After the header, encoding and decoding are
 * handed entirely to that struct, and a failure in its Unserialize fails this message.
 */
using RakNet;

namespace Message
{
	public class RoomUpdatePlayerRsp : Message.Logic {
        public const short MINOR_CMD = 17;
		public Struct.RoomPlayerInfo playerInfo = new Struct.RoomPlayerInfo ();

		public RoomUpdatePlayerRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 17;
		}
		public override void Serialize(RakNet.BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)17);
			this.playerInfo.Serialize(stream);
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!this.playerInfo.Unserialize(stream))
			{
				return false;
			}
			return true;
		}
	}
}

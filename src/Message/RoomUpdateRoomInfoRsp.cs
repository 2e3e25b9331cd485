/*
 * Command 3/22 message wrapping one RoomInfo. After the header, reading and writing are left
 * wholly to RoomInfo's own methods.
 */
using RakNet;

namespace Message
{
	public class RoomUpdateRoomInfoRsp : Message.Logic {
        public const short MINOR_CMD = 22;
		public Struct.RoomInfo info = new Struct.RoomInfo ();
		public RoomUpdateRoomInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 22;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)22);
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

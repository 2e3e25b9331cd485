/*
 * Command 3/18 message carrying an int roomid and then an int playerid. Serialize writes the
 * header and both ints in that order, and Unserialize reads them in the same order.
 */
using RakNet;

namespace Message
{
	public class RoomRemovePlayerReq : Message.Logic
	{
        public const short MINOR_CMD = 18;
		public int roomid = 0;
		public int playerid = 0;
		public RoomRemovePlayerReq ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 18;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)18);
            stream.WriteCompressed((int)this.roomid);
            stream.WriteCompressed((int)this.playerid);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.roomid))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.playerid))
			{
				return false;
			}
			return true;
		}
	}
}

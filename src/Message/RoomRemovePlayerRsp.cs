/*
 * Command 3/19 message carrying one int playerid. Serialize writes the header and the id;
 * Unserialize reads only the id, after the header has been consumed.
 */
using RakNet;

namespace Message
{
	public class RoomRemovePlayerRsp : Message.Logic {
        public const short MINOR_CMD = 19;
		public int playerid = 0;
		public RoomRemovePlayerRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 19;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)19);
            stream.WriteCompressed((int)this.playerid);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.playerid))
			{
				return false;
			}
			return true;
		}
	}
}

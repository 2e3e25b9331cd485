/*
 * Command 3/28 message carrying a RakString ip and then an int instanceID. Serialize writes the
 * header, the string and the int. Unserialize reads the string into the existing RakString first,
 * then the int.
 */
using RakNet;

namespace Message
{
	public class RoomConnBattleInfoRsp : Message.Logic {
        public const short MINOR_CMD = 28;
		public RakString ip = new RakString ();
		public int instanceID = 0;
		public RoomConnBattleInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 28;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)28);
            stream.WriteCompressed(this.ip);
            stream.WriteCompressed((int)this.instanceID);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(this.ip))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.instanceID))
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Command 3/34 message carrying a PlayerBaseInfo and an int time. On the wire the base info comes
 * before time, which is the reverse of the order the fields are declared in. Unserialize reads
 * them in the wire order.
 */
using RakNet;

namespace Message
{
	public class PlayerDetailInfoRsp : Message.Logic {
        public const short MINOR_CMD = 34;
		public int time = 0;
		public Struct.PlayerBaseInfo baseInfo = new Struct.PlayerBaseInfo ();
		public PlayerDetailInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 34;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)34);
			// Writing baseInfo first must match Unserialize, which reads baseInfo before time.
			this.baseInfo.Serialize(stream);
            stream.WriteCompressed((int)this.time);
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!this.baseInfo.Unserialize(stream))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.time))
			{
				return false;
			}
			return true;
		}
	}
}

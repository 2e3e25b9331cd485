/*
 * Command 3/44 message pairing an int uid with a byte state. Serialize writes the header, uid and
 * then state; Unserialize reads uid then state, so the two must stay in that order.
 */
using RakNet;

namespace Message
{
	public class PlayerStateUpdateRsp : Message.Logic {
        public const short MINOR_CMD = 44;
		public int uid = 0;
		public byte state = 0;
		public PlayerStateUpdateRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 44;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)44);
            stream.WriteCompressed((int)this.uid);
            stream.WriteCompressed((byte)this.state);
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.uid))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.state))
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Command 3/0x0E (decimal 14) message carrying one int friendUid. Serialize writes the header and
 * the int, while Unserialize reads only the int once the header has been consumed.
 */
using RakNet;

namespace Message
{
    public class RoomInviteReq : Message.Logic
    {
        public const short MINOR_CMD = 0x0E;
        public int friendUid = 0;
        public RoomInviteReq()
        {
            this.majorCmd = 0x03;
            this.minorCmd = 0x0E;
        }
        public override void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)0x0E);
            stream.WriteCompressed((int)this.friendUid);
        }
        public override bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref this.friendUid))
            {
                return false;
            }
            return true;
        }
    }
}

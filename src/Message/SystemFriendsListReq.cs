/*
 * Has no payload. Serialize writes only the header for major command 1 and minor command 25, and
 * Unserialize reads nothing and always returns true.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsListReq : System
    {
        public const short MINOR_CMD = 25;

        public SystemFriendsListReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 25;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
        }

        public override bool Unserialize(BitStream stream)
        {
            return true;
        }

    }
}

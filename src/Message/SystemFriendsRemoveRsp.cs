/*
 * Carries uid and friendUid under major command 1 and minor command 30, with the same layout as
 * the request using minor command 29. Serialize writes the header and the two integers.
 * Unserialize reads the integers back in order and returns false on the first missing one.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsRemoveRsp : System
    {
        public const short MINOR_CMD = 30;

        public int uid;

        public int friendUid;

        public SystemFriendsRemoveRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 30;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(friendUid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.friendUid))
            {
                return false;
            }

            return true;
        }
    }
}

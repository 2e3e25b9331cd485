/*
 * Carries uid and friendUid under major command 1 and minor command 26. Serialize writes the
 * header and then uid before friendUid. Unserialize assumes the header has been consumed, reads
 * the two integers back in that order, and fails on the first one that is missing.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsApplyAddReq : System
    {
        public const short MINOR_CMD = 26;

        public int uid;

        public int friendUid;

        public SystemFriendsApplyAddReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 26;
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

/*
 * Carries uid and friendUid under major command 1 and minor command 27. The layout is the header,
 * then uid, then friendUid. Unserialize starts after the header, reads the two integers in that
 * order, and returns false as soon as either read fails, leaving any later field untouched.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsApplyAgreeReq : System
    {
        public const short MINOR_CMD = 27;

        public int uid;

        public int friendUid;

        public SystemFriendsApplyAgreeReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 27;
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

/*
 * Carries uid and friendUid under major command 1 and minor command 28, with the same layout as
 * the request using minor command 27. Serialize writes the header and both integers. Unserialize
 * reads only the integers, in the order uid then friendUid, and returns false on the first failed
 * read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsApplyAgreeRsp : System
    {
        public const short MINOR_CMD = 28;

        public int uid;

        public int friendUid;

        public SystemFriendsApplyAgreeRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 28;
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

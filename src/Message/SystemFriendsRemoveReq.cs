/*
 * Carries uid and friendUid under major command 1 and minor command 29. Serialize writes the
 * header and then uid before friendUid. Unserialize, which reads no header, reads the two integers
 * in that order and returns false as soon as one cannot be read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemFriendsRemoveReq : System
    {
        public const short MINOR_CMD = 29;

        public int uid;

        public int friendUid;

        public SystemFriendsRemoveReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 29;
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

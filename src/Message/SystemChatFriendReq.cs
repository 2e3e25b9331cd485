/*
 * Carries a friend's user ID, a text content and a user ID under major command 1 and minor command
 * 32. The wire order is friendUid, content, uid, which differs from the declaration order.
 * Unserialize reads no header and must follow that wire order exactly.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemChatFriendReq : System
    {
        public const short MINOR_CMD = 32;

        public int friendUid;

        public int uid;

        public RakString content = new RakString();

        public SystemChatFriendReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 32;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(friendUid);
            // content sits between the two integers on the wire, so moving this write requires the
            // same move in Unserialize.
            stream.WriteCompressed(content);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {

            if (!stream.ReadCompressed(out this.friendUid))
            {
                return false;
            }

            if (!stream.ReadCompressed(this.content))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            return true;
        }

    }
}

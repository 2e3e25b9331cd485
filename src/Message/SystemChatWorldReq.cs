/*
 * Carries a text content and a user ID under major command 1 and minor command 31. content is
 * written before uid, even though uid is declared first. Unserialize reads no header, reads the
 * string into the existing content object, and returns false if either value is missing.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemChatWorldReq : System
    {
        public const short MINOR_CMD = 31;

        public int uid;

        public RakString content = new RakString();

        public SystemChatWorldReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 31;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(content);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {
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

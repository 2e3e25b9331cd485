/*
 * Carries a user ID and a text token under major command 1 and minor command 12. Serialize writes
 * the header, uid and then the string. Unserialize reads uid and then fills the existing token
 * object in place, returning false if either read fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemSuperToLogicToken : System
    {
        public const short MINOR_CMD = 12;

        public int uid;

        public RakString token = new RakString();

        public SystemSuperToLogicToken()
        {
            this.majorCmd = 1;
            this.minorCmd = 12;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(token);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(this.token))
            {
                return false;
            }

            return true;
        }

    }
}

/*
 * Carries uid, sid and an integer state under major command 1 and minor command 22. Serialize
 * writes the header and then the three values in declaration order. Unserialize reads them back in
 * that same order from a stream past the header, returning false at the first value that cannot be
 * read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemPlayerStateChangeReq : System
    {
        public const short MINOR_CMD = 22;

        public int uid;

        public int sid;

        public int state;

        public SystemPlayerStateChangeReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 22;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(state);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.state))
            {
                return false;
            }

            return true;
        }

    }
}

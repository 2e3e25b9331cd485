/*
 * Carries sid and uid under major command 1 and minor command 7. Serialize writes the header and
 * then sid before uid. Unserialize reads the two integers in that order and returns false as soon
 * as one is missing.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomMatchStopReq : System
    {
        public const short MINOR_CMD = 7;

        public int sid;

        public int uid;

        public SystemRoomMatchStopReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 7;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.sid))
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

/*
 * Carries uid and a byte named lost under major command 1 and minor command 39. Serialize writes
 * the header, the integer and then the byte. Unserialize reads the integer and then the byte,
 * returning false if either one is missing.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemPlayerDisconnection : System
    {
        public const short MINOR_CMD = 39;
        public int uid;
        public byte lost;

        public SystemPlayerDisconnection()
        {
            this.majorCmd = 1;
            this.minorCmd = 39;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(lost);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.lost))
            {
                return false;
            }

            return true;
        }
    }
}

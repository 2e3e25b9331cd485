/*
 * Carries an integer sid and a text ipPort under major command 1 and minor command 13. Serialize
 * writes the header, the integer and then the string. Unserialize reads sid and then fills the
 * existing ipPort object in place, returning false if either read fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemGateToSuperInfo : System
    {
        public const short MINOR_CMD = 13;

        public int sid;

        public RakString ipPort = new RakString();

        public SystemGateToSuperInfo()
        {
            this.majorCmd = 1;
            this.minorCmd = 13;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(ipPort);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            if (!stream.ReadCompressed(this.ipPort))
            {
                return false;
            }

            return true;
        }
    }
}

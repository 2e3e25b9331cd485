/*
 * Carries sid, online and free as integers under major command 1 and minor command 11. Serialize
 * writes the header and then the three values in that order. Unserialize reads the same three
 * values in the same order, returning false on the first missing value and leaving the rest
 * untouched.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemLogicToSuperInfo : System
    {
        public const short MINOR_CMD = 11;

        public int sid;

        public int online;

        public int free;

        public SystemLogicToSuperInfo()
        {
            this.majorCmd = 1;
            this.minorCmd = 11;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(online);
            stream.WriteCompressed(free);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.online))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.free))
            {
                return false;
            }

            return true;
        }

    }
}

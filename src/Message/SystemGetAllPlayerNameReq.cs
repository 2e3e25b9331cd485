/*
 * Carries two integers, skip and count, under major command 1 and minor command 14. They are
 * written after the header in that order and read back in the same order by Unserialize.
 * Unserialize returns false at the first missing value.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemGetAllPlayerNameReq : System
    {
        public const short MINOR_CMD = 14;

        public int skip;

        public int count;

        public SystemGetAllPlayerNameReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 14;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(skip);
            stream.WriteCompressed(count);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.skip))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.count))
            {
                return false;
            }

            return true;
        }

    }
}

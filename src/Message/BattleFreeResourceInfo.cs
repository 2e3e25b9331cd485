/*
 * Carries three integers, serverid, custom and standard, under major command 1 and minor command
 * 8. Serialize writes the header byte and short and then the three values. Unserialize reads only
 * the three values, in the same order. It returns false at the first value that cannot be read,
 * leaving the later fields unchanged.
 */
using RakNet;
using Struct;

namespace Message
{
    public class BattleFreeResourceInfo : System
    {
        public const short MINOR_CMD = 8;

        public int serverid;

        public int custom;

        public int standard;

        public BattleFreeResourceInfo()
        {
            this.majorCmd = 1;
            this.minorCmd = 8;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(serverid);
            stream.WriteCompressed(custom);
            stream.WriteCompressed(standard);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.serverid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.custom))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.standard))
            {
                return false;
            }

            return true;
        }
    }
}

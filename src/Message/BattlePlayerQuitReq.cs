/*
 * Carries an instance ID and a user ID under major command 1 and minor command 9. Serialize writes
 * the header and then instanceID before uid. Unserialize skips the header, reads the two integers
 * in that same order, and returns false as soon as one read fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class BattlePlayerQuitReq : System
    {
        public const short MINOR_CMD = 9;

        public int instanceID;

        public int uid;

        public BattlePlayerQuitReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 9;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(instanceID);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.instanceID))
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

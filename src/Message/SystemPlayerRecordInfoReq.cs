/*
 * Carries uid and searchUid under major command 1 and minor command 34. Serialize writes the
 * header, then uid before searchUid. Unserialize starts after the header, reads the two integers
 * in that order, and returns false as soon as one read fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemPlayerRecordInfoReq : System
    {
        public const short MINOR_CMD = 34;

        public int uid;

        public int searchUid;

        public SystemPlayerRecordInfoReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 34;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(searchUid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.searchUid))
            {
                return false;
            }

            return true;
        }

    }
}

/*
 * Carries uid and searchUid under major command 1 and minor command 35, with the same layout as
 * the request using minor command 34. Serialize writes the header and both integers. Unserialize
 * reads uid then searchUid and returns false on the first failed read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemPlayerRecordInfoRsp : System
    {
        public const short MINOR_CMD = 35;

        public int uid;

        public int searchUid;

        public SystemPlayerRecordInfoRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 35;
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

/*
 * Carries uid, roomid, roomsid and index under major command 1 and minor command 18. Serialize
 * writes the header and the four integers in declaration order. Unserialize, which expects the
 * header to be consumed already, reads them back in that order. It returns false at the first
 * missing value, leaving the later fields as they were.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomChangeIndexReq : System
    {
        public const short MINOR_CMD = 18;

        public int uid;

        public int roomid;

        public int roomsid;

        public int index;

        public SystemRoomChangeIndexReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 18;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(roomsid);
            stream.WriteCompressed(index);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.roomid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.roomsid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.index))
            {
                return false;
            }

            return true;
        }

    }
}

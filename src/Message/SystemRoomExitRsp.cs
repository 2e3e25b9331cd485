/*
 * Carries uid, roomid and sid under major command 1 and minor command 20. Its third field is sid,
 * whereas SystemRoomExitRep sends roomsid in that position. Serialize writes the header and the
 * three integers, and Unserialize reads them back in order, returning false on the first missing
 * one.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomExitRsp : System
    {
        public const short MINOR_CMD = 20;

        public int uid;

        public int roomid;

        public int sid;

        public SystemRoomExitRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 20;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(sid);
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

            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            return true;
        }
    }
}

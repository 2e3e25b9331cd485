/*
 * Carries uid, roomid and an integer state under major command 1 and minor command 24. Serialize
 * writes the header and then the three values in declaration order. Unserialize reads them back in
 * that same order from a stream past the header, returning false at the first failed read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomUpdateStateRsp : System
    {
        public const short MINOR_CMD = 24;

        public int uid;

        public int roomid;

        public int state;

        public SystemRoomUpdateStateRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 24;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(state);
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

            if (!stream.ReadCompressed(out this.state))
            {
                return false;
            }

            return true;
        }

    }
}

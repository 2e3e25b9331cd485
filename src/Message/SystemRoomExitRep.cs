/*
 * Carries uid, roomid and roomsid under major command 1 and minor command 19. Serialize writes the
 * header and the three integers in that order. Unserialize reads the same three in the same order,
 * returning false at the first failed read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomExitRep : System
    {
        public const short MINOR_CMD = 19;

        public int uid;

        public int roomid;

        public int roomsid;

        public SystemRoomExitRep()
        {
            this.majorCmd = 1;
            this.minorCmd = 19;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(roomsid);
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

            return true;
        }

    }
}

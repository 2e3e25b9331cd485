/*
 * Carries a user ID followed by a LogicRoomInfo under major command 1 and minor command 17.
 * Serialize writes the header, uid and then the structure's own encoding. Unserialize reads uid
 * and then fills the existing roomInfo in place.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomJoinRsp : System
    {
        public const short MINOR_CMD = 17;

        public int uid;

        public Struct.LogicRoomInfo roomInfo = new Struct.LogicRoomInfo();

        public SystemRoomJoinRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 17;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            this.roomInfo.Serialize(stream);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!this.roomInfo.Unserialize(stream))
            {
                return false;
            }

            return true;
        }

    }
}

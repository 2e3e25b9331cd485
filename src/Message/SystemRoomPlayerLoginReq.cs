/*
 * Carries a user ID and a LogicRoomInfo under major command 1 and minor command 23. Serialize
 * writes the header, uid and then the structure's encoding. Unserialize reads uid and then decodes
 * into the existing roomInfo object, returning false if either step fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomPlayerLoginReq : System
    {
        public const short MINOR_CMD = 23;

        public int uid;

        public Struct.LogicRoomInfo roomInfo = new Struct.LogicRoomInfo();

        public SystemRoomPlayerLoginReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 23;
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

/*
 * Carries a LogicRoomInfo and a JoinRoomInfo under major command 1 and minor command 16, with no
 * fields of its own. Serialize writes the header and then calls each structure's Serialize, room
 * before player. Unserialize decodes into the existing objects in that same order and stops with
 * false if either structure fails.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomJoinReq : System
    {
        public const short MINOR_CMD = 16;

        public Struct.LogicRoomInfo roomInfo = new Struct.LogicRoomInfo();

        public Struct.JoinRoomInfo playerInfo = new Struct.JoinRoomInfo();

        public SystemRoomJoinReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 16;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            this.roomInfo.Serialize(stream);
            this.playerInfo.Serialize(stream);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!this.roomInfo.Unserialize(stream))
            {
                return false;
            }

            if (!this.playerInfo.Unserialize(stream))
            {
                return false;
            }

            return true;
        }
    }
}

/*
 * Carries uid, roomid, roomsid and a PlayerForBattle under major command 1 and minor command 21.
 * Serialize writes the header, the three integers, and then the structure's own encoding.
 * Unserialize reads the integers in that order and then fills the existing battleInfo in place.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomReadyReq : System
    {
        public const short MINOR_CMD = 21;

        public int uid;

        public int roomid;

        public int roomsid;

        /// <summary>
        /// Allocated up front because Unserialize decodes into this object instead of creating a
        /// new one.
        /// </summary>
        public Struct.PlayerForBattle battleInfo = new Struct.PlayerForBattle();

        public SystemRoomReadyReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 21;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(roomsid);
            this.battleInfo.Serialize(stream);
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

            if (!this.battleInfo.Unserialize(stream))
            {
                return false;
            }

            return true;
        }

    }
}

/*
 * Command 3/0x0F (decimal 15) message carrying a LogicRoomInfo, an int inviteUid and a RakString
 * inviteName. On the wire the room info comes first, even though inviteUid is declared first.
 * Unserialize reads the three values in the same order as Serialize.
 */
using RakNet;

namespace Message
{
    public class RoomInviteRsp : Message.Logic
    {
        public const short MINOR_CMD = 0x0F;
        public int inviteUid = 0;
        public Struct.LogicRoomInfo roomInfo = new Struct.LogicRoomInfo();
        public RakString inviteName = new RakString();
        public RoomInviteRsp()
        {
            this.majorCmd = 0x03;
            this.minorCmd = 0x0F;
        }
        public override void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)0x0F);
            // roomInfo is written before inviteUid, and Unserialize depends on that order.
            this.roomInfo.Serialize(stream);
            stream.WriteCompressed((int)this.inviteUid);
            stream.WriteCompressed(this.inviteName);
        }
        public override bool Unserialize(RakNet.BitStream stream)
        {
            if (!this.roomInfo.Unserialize(stream))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref this.inviteUid))
            {
                return false;
            }
            if (!stream.ReadCompressed(this.inviteName))
            {
                return false;
            }
            return true;
        }
    }
}

/*
 * Carries a room ID, a user ID and an item ID under major command 1 and minor command 10.
 * Serialize writes the header followed by roomid, uid and itemid. Unserialize expects the stream
 * to be past the header and reads the three values back in that order, returning false at the
 * first failed read.
 */
using RakNet;
using Struct;

namespace Message
{
    public class ServerUseItemReq : System
    {
        public const short MINOR_CMD = 10;

        public int roomid;

        public int uid;

        public int itemid;          /// 物品ID

        public ServerUseItemReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 10;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(itemid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.roomid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.itemid))
            {
                return false;
            }
            return true;
        }
    }
}

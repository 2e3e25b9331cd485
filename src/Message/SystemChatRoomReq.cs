/*
 * Carries roomid, roomsid, a text content and uid under major command 1 and minor command 33.
 * Serialize writes the header and then the four fields in declaration order. Unserialize reads
 * them back in that order from a stream that is already past the header, returning false on the
 * first missing value.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemChatRoomReq : System
    {
        public const short MINOR_CMD = 33;

        public int roomid;

        public int roomsid;

        /// <summary>
        /// Created up front because Unserialize reads into this existing object rather than
        /// assigning a new one.
        /// </summary>
        public RakString content = new RakString();

        public int uid;

        public SystemChatRoomReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 33;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(roomid);
            stream.WriteCompressed(roomsid);
            stream.WriteCompressed(content);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.roomid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.roomsid))
            {
                return false;
            }

            if (!stream.ReadCompressed(this.content))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            return true;
        }

    }
}

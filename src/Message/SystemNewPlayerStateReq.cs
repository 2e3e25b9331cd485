/*
 * Carries a user ID, a name, a byte state and sid under major command 1 and minor command 36. On
 * the wire the order is uid, name, state, sid, which is not the declaration order. Unserialize
 * reads no header and follows that wire order.
 */
using RakNet;
using Struct;

namespace Message
{
    public class SystemNewPlayerStateReq : System
    {
        public const short MINOR_CMD = 36;

        public int uid;

        /// <summary>
        /// state is a single byte here, while SystemPlayerStateChangeReq sends its state as an int.
        /// </summary>
        public byte state;

        public int sid;

        public RakString name = new RakString();

        public SystemNewPlayerStateReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 36;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(name);
            stream.WriteCompressed(state);
            stream.WriteCompressed(sid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(this.name))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.state))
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

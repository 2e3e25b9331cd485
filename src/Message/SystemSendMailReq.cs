/*
 * Carries uid and mailID under major command 1 and minor command 38. Serialize writes the header,
 * then uid before mailID, and Unserialize reads them in that order. This is the reverse of the
 * order used by SystemGMSendMail.
 */
using RakNet;

namespace Message
{
    public class SystemSendMailReq : System
    {
        public const short MINOR_CMD = 38;
        public int uid;
        public int mailID;

        public SystemSendMailReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 38;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed(mailID);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.mailID))
            {
                return false;
            }

            return true;
        }

    }
}

/*
 * Carries a mail ID and a user ID under major command 1 and minor command 40. Serialize writes the
 * header, then mailID before uid, and Unserialize reads them in that order. This is the reverse of
 * SystemSendMailReq, which sends uid first, so the two layouts are not interchangeable.
 */
using RakNet;
using Struct;

namespace Message
{
    /// <summary>
    /// GM系统发邮件
    /// </summary>
    public class SystemGMSendMail : System
    {
        public const short MINOR_CMD = 40;
        public int mailID;
        public int uid;

        public SystemGMSendMail()
        {
            this.majorCmd = 1;
            this.minorCmd = 40;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(mailID);
            stream.WriteCompressed(uid);
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.mailID))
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

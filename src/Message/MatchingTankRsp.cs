/*
 * Command 3/0x19 (decimal 25) message wrapping one MatchingTankInfo. After the header, encoding
 * and decoding are left wholly to that struct, so its Serialize and Unserialize must stay
 * symmetric for this message to decode.
 */
using RakNet;

namespace Message
{
    public class MatchingTankRsp : Message.Logic
    {
        public const short MINOR_CMD = 0x19;
        public Struct.MatchingTankInfo tankInfo = new Struct.MatchingTankInfo();
        public MatchingTankRsp()
        {
            this.majorCmd = 0x03;
            this.minorCmd = 0x19;
        }
        public override void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)0x19);
            this.tankInfo.Serialize(stream);
        }
        public override bool Unserialize(RakNet.BitStream stream)
        {
            if (!this.tankInfo.Unserialize(stream))
            {
                return false;
            }
            return true;
        }
    }
}

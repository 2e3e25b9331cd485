/*
 * Carries a user ID and a list of KeyValue score entries under major command 1 and minor command
 * 37. Serialize writes the header, uid, the entry count as a short, and each entry's encoding.
 * Unserialize reads uid, then the count, then that many entries through KeyValue.Unserialize.
 */
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
    // 增减分数
    public class SystemRankAddScoreReq : System
    {
        public const short MINOR_CMD = 37;
        public int uid;
        public List<KeyValue> score = new List<KeyValue>();

        public SystemRankAddScoreReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 37;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(uid);
            stream.WriteCompressed((short)score.Count);
            for (int m = 0; m < score.Count; m++)
            {
                score[m].Serialize(stream);
            }
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }
            short score_Count = 0;
            if (!stream.ReadCompressed(out score_Count))
            {
                return false;
            }

            // A zero or negative count reads nothing, and a count above 10000 rejects the message.
            // A count of 2 reads two KeyValue entries.
            if (score_Count > 0)
            {
                if (score_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < score_Count; m++)
                {
                    Struct.KeyValue Score = new Struct.KeyValue();
                    if (!Score.Unserialize(stream))
                    {
                        return false;
                    }
                    // Each entry is appended to whatever the list already holds, so a failure
                    // leaves the earlier entries in place.
                    this.score.Add(Score);
                }
            }
            return true;
        }
    }
}

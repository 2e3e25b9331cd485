/*
 * Carries sid, stype and a list of integers under major command 1 and minor command 41. Serialize
 * writes the header, the two integers, the list length as a short, and each value compressed.
 * Unserialize reads those values back in order from a stream that is already past the header.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
    /// <summary>
    /// 服务器实时统计
    /// </summary>
    public class SystemServerStatistics : System
    {
        public const short MINOR_CMD = 41;
        public int sid;
        public int stype;
        public List<int> data = new List<int>();

        public SystemServerStatistics()
        {
            this.majorCmd = 1;
            this.minorCmd = 41;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(stype);
            stream.WriteCompressed((short)data.Count);
            for (int m = 0; m < data.Count; m++)
            {
                stream.WriteCompressed(data[m]);
            }
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.stype))
            {
                return false;
            }

            short data_Count = 0;
            if (!stream.ReadCompressed(out data_Count))
            {
                return false;
            }

            // A length of zero or less adds nothing to data, and a length above 10000 rejects the
            // message. A length of 3 reads three integers.
            if (data_Count > 0)
            {
                if (data_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < data_Count; m++)
                {
                    // Starts at 0 and is overwritten by the read. A failed read returns false
                    // before the value is added, although values read earlier stay in data.
                    int dat = new int();
                    if (!stream.ReadCompressed(out dat))
                    {
                        return false;
                    }
                    this.data.Add(dat);
                }
            }
            return true;
        }
    }
}

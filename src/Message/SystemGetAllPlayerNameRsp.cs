/*
 * Carries a list of DBPlayerName entries under major command 1 and minor command 15. Serialize
 * writes the header, the entry count as a short, and then each entry's own encoding. Unserialize
 * reads the count from a stream that is already past the header and decodes that many entries,
 * each through DBPlayerName.Unserialize.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
    public class SystemGetAllPlayerNameRsp : System
    {
        public const short MINOR_CMD = 15;

        public List<DBPlayerName> list = new List<DBPlayerName>();

        public SystemGetAllPlayerNameRsp()
        {
            this.majorCmd = 1;
            this.minorCmd = 15;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed((short)list.Count);
            for (int m = 0; m < list.Count; m++)
            {
                list[m].Serialize(stream);
            }
        }

        public override bool Unserialize(BitStream stream)
        {
            short list_Count = 0;
            if (!stream.ReadCompressed(out list_Count))
            {
                return false;
            }

            // A count of zero or less yields no new entries, and a count above 10000 fails. Any
            // count in between, such as 40, reads exactly 40 entries.
            if (list_Count > 0)
            {
                if (list_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < list_Count; m++)
                {
                    Struct.DBPlayerName list = new Struct.DBPlayerName();
                    if (!list.Unserialize(stream))
                    {
                        return false;
                    }

                    // Entries are appended one by one, so a failure midway leaves the earlier
                    // entries in the list. Decoding into a list that already holds entries adds to
                    // it.
                    this.list.Add(list);
                }
            }
            return true;
        }

    }
}

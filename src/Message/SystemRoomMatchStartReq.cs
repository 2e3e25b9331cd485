/*
 * Carries sid, uid and a list of PlayerForBattle entries under major command 1 and minor command
 * 6. Serialize writes the header, both integers, the list count as a short, and each entry's
 * encoding. Unserialize reads no header. It reads the two integers, then the count, then that many
 * entries.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
    public class SystemRoomMatchStartReq : System
    {
        public const short MINOR_CMD = 6;

        public int sid;

        public int uid;

        public List<PlayerForBattle> player = new List<PlayerForBattle>();

        public SystemRoomMatchStartReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 6;
        }

        public override void Serialize(BitStream stream)
        {
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(sid);
            stream.WriteCompressed(uid);
            stream.WriteCompressed((short)player.Count);
            for (int m = 0; m < player.Count; m++)
            {
                player[m].Serialize(stream);
            }
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.sid))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.uid))
            {
                return false;
            }

            short player_Count = 0;
            if (!stream.ReadCompressed(out player_Count))
            {
                return false;
            }

            // The count rules match the other list messages. Nothing is read for a count of zero
            // or less, and a count over 10000 fails. A count of 4 decodes four entries.
            if (player_Count > 0)
            {
                if (player_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < player_Count; m++)
                {
                    Struct.PlayerForBattle player1 = new Struct.PlayerForBattle();
                    if (!player1.Unserialize(stream))
                    {
                        return false;
                    }

                    // Entries are added one at a time, so entries decoded before a failure stay in
                    // the list. Decoding into a reused instance appends to its existing entries.
                    this.player.Add(player1);
                }
            }
            return true;
        }

    }
}

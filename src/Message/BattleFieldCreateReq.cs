/*
 * Encodes and decodes a message with major command 1 and minor command 5. It carries four integers
 * followed by two lists of PlayerForBattle entries, one named player and one named AI. Serialize
 * writes a header byte and short, then the four integers, then each list as a short count followed
 * by each entry's own Serialize output. Unserialize reads no header, so the stream must already be
 * positioned just past it, and it reads the fields in exactly the order Serialize writes them.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
    public class BattleFieldCreateReq : System
    {
        /// <summary>
        /// Written as the second header value by Serialize; the constructor puts the same number
        /// into minorCmd.
        /// </summary>
        public const short MINOR_CMD = 5;

        public int battleID;
        public int battleType;
        public int roomLevel;
        /// <summary>
        /// AICount travels as its own integer, and the code does not tie it to the number of
        /// entries in the AI list.
        /// </summary>
        public int AICount;

        public List<PlayerForBattle> player = new List<PlayerForBattle>();

        public List<PlayerForBattle> AI = new List<PlayerForBattle>();

        public BattleFieldCreateReq()
        {
            this.majorCmd = 1;
            this.minorCmd = 5;
        }

        public override void Serialize(BitStream stream)
        {
            // The header comes from constants, not from majorCmd and minorCmd, so changing those
            // fields on an instance does not change the bytes written.
            stream.WriteCompressed((byte)1);
            stream.WriteCompressed((short)MINOR_CMD);
            stream.WriteCompressed(battleID);
            stream.WriteCompressed(battleType);
            stream.WriteCompressed(roomLevel);
            stream.WriteCompressed(AICount);
            // Each count is sent as a short, which is the type the reader expects.
            stream.WriteCompressed((short)player.Count);
            for (int m = 0; m < player.Count; m++)
            {
                player[m].Serialize(stream);
            }

            stream.WriteCompressed((short)AI.Count);
            for (int m = 0; m < AI.Count; m++)
            {
                AI[m].Serialize(stream);
            }
        }

        public override bool Unserialize(BitStream stream)
        {
            if (!stream.ReadCompressed(out this.battleID))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.battleType))
            {
                return false;
            }

            if (!stream.ReadCompressed(out this.roomLevel))
            {
                return false;
            }
            if (!stream.ReadCompressed(out this.AICount))
            { 
                return false;
            }
            short player_Count = 0;
            if (!stream.ReadCompressed(out player_Count))
            {
                return false;
            }
            // A zero or negative count reads no entries, and any count over 10000 fails the whole
            // decode. A count of 3 reads three entries.
            if (player_Count > 0)
            {
                if (player_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < player_Count; m++)
                {
                    Struct.PlayerForBattle player = new Struct.PlayerForBattle();
                    if (!player.Unserialize(stream))
                    {
                        return false;
                    }

                    // Entries are appended, so decoding into an instance whose lists already hold
                    // entries adds to them. If an entry fails to decode, those added before it
                    // remain.
                    this.player.Add(player);
                }
            }

            short AI_Count = 0;
            if (!stream.ReadCompressed(out AI_Count))
            {
                return false;
            }
            if (AI_Count > 0)
            {
                if (AI_Count > 10000)
                {
                    return false;
                }
                for (short m = 0; m < AI_Count; m++)
                {
                    Struct.PlayerForBattle AI = new Struct.PlayerForBattle();
                    if (!AI.Unserialize(stream))
                    {
                        return false;
                    }

                    this.AI.Add(AI);
                }
            }
            return true;
        }

    }
}

/*
 * Defines friend-list and clan records that write themselves to a RakNet.BitStream with compressed
 * writes and read themselves back from one. Each class pairs a Serialize, which writes its fields
 * in a fixed order, with an Unserialize, which reads them in that same order, so the two must
 * always change together. Lists go on the wire as an Int16 count followed by their items.
 * DBClansDetailInfo nests DBClansMemberInfo records by calling the member's own Serialize and
 * Unserialize. Every Unserialize stops at the first failed read and returns false, leaving the
 * fields read before that point already assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Struct
{
    /// <summary>
    /// Wire layout is the friends count and ids, then friendsFlag, then the friendApply count and
    /// ids, then friendApplyFlag; each flag directly follows its list.
    /// </summary>
    public class DBFriendsInfo
    {
        public List<int> friends = new List<int>();
        public bool friendsFlag = false;
        public List<int> friendApply = new List<int>();
        public bool friendApplyFlag = false;

        public DBFriendsInfo()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            // The length prefix is narrowed to Int16, and Unserialize accepts at most 10000
            // entries per list, so a longer list can be written here but is refused when read
            // back.
            stream.WriteCompressed((Int16)friends.Count);
            for (int i = 0; i < friends.Count; i++)
            {
                stream.WriteCompressed(friends[i]);
            }
            stream.WriteCompressed(friendsFlag);
            stream.WriteCompressed((Int16)friendApply.Count);
            for (int i = 0; i < friendApply.Count; i++)
            {
                stream.WriteCompressed(friendApply[i]);
            }
            stream.WriteCompressed(friendApplyFlag);
        }

        /// <summary>
        /// Items are appended to whatever friends and friendApply already hold rather than
        /// replacing them. On false, the ids and flags read before the failed step stay assigned.
        /// </summary>
        public bool Unserialize(RakNet.BitStream stream)
        {
            Int16 count1 = 0;
            if (!stream.ReadCompressed(ref count1))
            {
                return false;
            }
            else
            {
                // A count of zero or below reads no items and goes straight to the flag; for
                // example, count1 = 3 reads three ints into friends and then reads friendsFlag.
                if (count1 > 0)
                {
                    // Rejects an oversized prefix before any item is read, which caps how many
                    // entries one message can add to the list.
                    if (count1 > 10000)
                    {
                        return false;
                    }
                    else
                    {
                        for (Int16 i = 0; i < count1; i++)
                        {
                            int item = 0;
                            if (!stream.ReadCompressed(ref item))
                            {
                                return false;
                            }
                            friends.Add(item);
                        }
                    }
                }
            }
            // The flag is read even when the list is empty, because Serialize always writes it
            // right after the list.
            if (!stream.ReadCompressed(ref friendsFlag))
            {
                return false;
            }
            // The second list uses the same rules as the first: a count of zero or below is empty,
            // a count above 10000 returns false, and items are appended.
            Int16 count2 = 0;
            if (!stream.ReadCompressed(ref count2))
            {
                return false;
            }
            else
            {
                if (count2 > 0)
                {
                    if (count2 > 10000)
                    {
                        return false;
                    }
                    else
                    {
                        for (Int16 i = 0; i < count2; i++)
                        {
                            int item = 0;
                            if (!stream.ReadCompressed(ref item))
                            {
                                return false;
                            }
                            friendApply.Add(item);
                        }
                    }
                }
            }
            if (!stream.ReadCompressed(ref friendApplyFlag))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Member entry whose fields go on the wire as uid, name, pos, state, totalScore, score, in
    /// that order.
    /// </summary>
    public class ClansMember
    {
        /// <summary>
        /// The only value defined is OnLine = 1; the state byte below is written and read as a raw
        /// byte without using this enum.
        /// </summary>
        public enum State
        {
            OnLine = 1,
        }
        public int uid = 0;
        public RakNet.RakString name = new RakNet.RakString();
        public byte pos = 0;
        public byte state = 0;
        public int totalScore = 0;
        public int score = 0;

        public ClansMember()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(uid);
            stream.WriteCompressed(name);
            stream.WriteCompressed(pos);
            stream.WriteCompressed(state);
            stream.WriteCompressed(totalScore);
            stream.WriteCompressed(score);
        }

        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref uid))
            {
                return false;
            }
            // The RakString is passed without ref and filled in place, so name must not be null;
            // the field initializer supplies an empty instance for this.
            if (!stream.ReadCompressed(name))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref pos))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref state))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref totalScore))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref score))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Wire layout is id, name, shortName, head, score, maxPlayer, CurPlayer, which is
    /// ClansBriefInfo's layout without totalScore and joinType.
    /// </summary>
    public class ClansRankInfo
    {
        public int id = 0;
        public RakNet.RakString name = new RakNet.RakString();
        public RakNet.RakString shortName = new RakNet.RakString();
        public int head = 0;
        public int score = 0;
        public byte maxPlayer = 0;
        public byte CurPlayer = 0;

        public ClansRankInfo()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(id);
            stream.WriteCompressed(name);
            stream.WriteCompressed(shortName);
            stream.WriteCompressed(head);
            stream.WriteCompressed(score);
            stream.WriteCompressed(maxPlayer);
            stream.WriteCompressed(CurPlayer);
        }

        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref id))
            {
                return false;
            }
            // As in the other classes, each RakString field is read into the existing object, so
            // name and shortName must be non-null before the call.
            if (!stream.ReadCompressed(name))
            {
                return false;
            }
            if (!stream.ReadCompressed(shortName))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref head))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref score))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref maxPlayer))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref CurPlayer))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Three fields go on the wire: uid, then name, then time, with time sent and read back as a
    /// plain int.
    /// </summary>
    public class ClansApply
    {
        public int uid = 0;
        public RakNet.RakString name = new RakNet.RakString();
        public int time = 0;

        public ClansApply()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(uid);
            stream.WriteCompressed(name);
            stream.WriteCompressed(time);
        }

        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref uid))
            {
                return false;
            }
            if (!stream.ReadCompressed(name))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref time))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Wire order puts totalScore between head and score and writes joinType last; the peer must
    /// read in exactly this order.
    /// </summary>
    public class ClansBriefInfo
    {
        public int id = 0;
        public RakNet.RakString name = new RakNet.RakString();
        public RakNet.RakString shortName = new RakNet.RakString();
        public int head = 0;
        public int totalScore = 0;
        public int score = 0;
        public byte maxPlayer = 0;
        public byte CurPlayer = 0;
        public byte joinType = 0;


        public ClansBriefInfo()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(id);
            stream.WriteCompressed(name);
            stream.WriteCompressed(shortName);
            stream.WriteCompressed(head);
            stream.WriteCompressed(totalScore);
            stream.WriteCompressed(score);
            stream.WriteCompressed(maxPlayer);
            stream.WriteCompressed(CurPlayer);
            stream.WriteCompressed(joinType);
        }

        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref id))
            {
                return false;
            }
            if (!stream.ReadCompressed(name))
            {
                return false;
            }
            if (!stream.ReadCompressed(shortName))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref head))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref totalScore))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref score))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref maxPlayer))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref CurPlayer))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref joinType))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// Four compressed fields with no name or state. Each member inside DBClansDetailInfo.members
    /// is written and read in this form.
    /// </summary>
    public class DBClansMemberInfo
    {
        public int uid = 0;
        public byte pos = 0;
        public int totalScore = 0;
        public int score = 0;

        public DBClansMemberInfo()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(uid);
            stream.WriteCompressed(pos);
            stream.WriteCompressed(totalScore);
            stream.WriteCompressed(score);
        }

        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref uid))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref pos))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref totalScore))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref score))
            {
                return false;
            }
            return true;
        }
    }

    /// <summary>
    /// The wire order differs from the field declaration order: id, name, shortName, notice,
    /// joinType, maxPlayer, head, heads list, totalScore, score, members list.
    /// </summary>
    public class DBClansDetailInfo
    {
        public int id = 0;
        public RakNet.RakString name = new RakNet.RakString();
        public RakNet.RakString shortName = new RakNet.RakString();
        public RakNet.RakString notice = new RakNet.RakString();
        public List<int> heads = new List<int>();
        public byte joinType = 0;
        public byte maxPlayer = 0;
        public int head = 0;
        public int totalScore = 0;
        public int score = 0;
        public List<DBClansMemberInfo> members = new List<DBClansMemberInfo>();

        public DBClansDetailInfo()
        {
        }

        public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(id);
            stream.WriteCompressed(name);
            stream.WriteCompressed(shortName);
            stream.WriteCompressed(notice);
            stream.WriteCompressed(joinType);
            stream.WriteCompressed(maxPlayer);
            stream.WriteCompressed(head);
            // The heads list is written after head, not where it is declared; Unserialize reads it
            // at the same point.
            stream.WriteCompressed((Int16)heads.Count);
            for (int i = 0; i < heads.Count; i++)
            {
                stream.WriteCompressed(heads[i]);
            }
            stream.WriteCompressed(totalScore);
            stream.WriteCompressed(score);
            // Members carry no per-entry length, so a reader must parse each DBClansMemberInfo in
            // full to reach the next one.
            stream.WriteCompressed((Int16)members.Count);
            for (int i = 0; i < members.Count; i++)
            {
                members[i].Serialize(stream);
            }
        }

        /// <summary>
        /// On false, the scalar fields and list items read before the failure stay set. Both lists
        /// are appended to and not cleared first.
        /// </summary>
        public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(ref id))
            {
                return false;
            }
            if (!stream.ReadCompressed(name))
            {
                return false;
            }
            if (!stream.ReadCompressed(shortName))
            {
                return false;
            }
            if (!stream.ReadCompressed(notice))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref joinType))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref maxPlayer))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref head))
            {
                return false;
            }
            Int16 count1 = 0;
            if (!stream.ReadCompressed(ref count1))
            {
                return false;
            }
            else
            {
                // A count of zero or below leaves heads untouched and goes on to totalScore.
                if (count1 > 0)
                {
                    if (count1 > 10000)
                    {
                        return false;
                    }
                    else
                    {
                        for (Int16 i = 0; i < count1; i++)
                        {
                            int item = 0;
                            if (!stream.ReadCompressed(ref item))
                            {
                                return false;
                            }
                            heads.Add(item);
                        }
                    }
                }
            }
            if (!stream.ReadCompressed(ref totalScore))
            {
                return false;
            }
            if (!stream.ReadCompressed(ref score))
            {
                return false;
            }
            Int16 count2 = 0;
            if (!stream.ReadCompressed(ref count2))
            {
                return false;
            }
            else
            {
                if (count2 > 0)
                {
                    // Same 10000 cap as heads; for example, count2 = 2 reads two records of four
                    // fields each, eight values in all.
                    if (count2 > 10000)
                    {
                        return false;
                    }
                    else
                    {
                        for (Int16 i = 0; i < count2; i++)
                        {
                            // A new instance is made for each entry. If its Unserialize fails, the
                            // half-read member is dropped before it is added to members.
                            DBClansMemberInfo item = new DBClansMemberInfo();
                            if (!item.Unserialize(stream))
                            {
                                return false;
                            }
                            members.Add(item);
                        }
                    }
                }
            }
            return true;
        }
    }
}

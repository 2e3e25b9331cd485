/*
 * Defines the message types in one numbered command family: each class derives from DB, stamps its
 * majorCmd and minorCmd in the constructor, and carries a small fixed body of ids, strings, bytes
 * or lists. Minor command numbers run from 1 through 21 with no gaps or repeats, so a receiver can
 * tell the body layout from the pair of numbers alone. Serialize writes MAJOR_CMD, MINOR_CMD and
 * then the body, while Unserialize reads only the body. The header must therefore already be
 * consumed by whoever dispatches the message. Every list goes on the wire as an Int16 count
 * followed by its elements.
 */
using UnityEngine;
using System;
using RakNet;
using Struct;
using System.Collections.Generic;

namespace Message
{
    /// <summary>
    /// Body is uid then sid, both compressed ints, with nothing else after them.
    /// </summary>
    public class DBGetPlayerDetailInfoReq : DB
    {
        public const short MINOR_CMD = 1;
        public int uid;
        public int sid;

        public DBGetPlayerDetailInfoReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        /// <summary>
        /// The two command numbers go first so the receiver can pick the right class before
        /// decoding. The body order below must match Unserialize field for field, because nothing
        /// on the wire names the fields.
        /// </summary>
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(sid);
        }
        /// <summary>
        /// Reading starts at uid rather than at the command numbers, so the caller must already
        /// have read MAJOR_CMD and MINOR_CMD off the stream. The first failed read returns false
        /// and leaves any later fields at their previous values.
        /// </summary>
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref sid)){	return false;	}
			return true;
        }
    }
	
	public class DBCreateRoleReq : DB
    {
        public const short MINOR_CMD = 2;
        public int uid;
        public int sid;
        /// <summary>
        /// Created up front because ReadCompressed fills this object in place; a null here would
        /// have nothing to read into.
        /// </summary>
        public RakString name = new RakString();

        public DBCreateRoleReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(sid);
			stream.WriteCompressed(name);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref sid)){	return false;	}
			// The string is passed without ref because the existing RakString instance is filled
			// rather than replaced.
			if(!stream.ReadCompressed(name)){	return false;	}
			return true;
        }
    }
	/// <summary>
	/// Body is uid followed by a single byte, state; Unserialize reads them in that same order.
	/// </summary>
	public class DBCreateRoleRsp : DB
    {
        public const short MINOR_CMD = 3;
        public int uid;
        public byte state;

        public DBCreateRoleRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(state);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref state)){	return false;	}
			return true;
        }
    }
	public class DBPlayerDetailInfoRsp : DB
    {
        public const short MINOR_CMD = 4;
        /// <summary>
        /// Built eagerly so Unserialize can delegate straight into it without a null check.
        /// </summary>
        public DBPlayerDetailInfo info = new DBPlayerDetailInfo();

        public DBPlayerDetailInfoRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			// The nested structure writes its own fields with no length prefix, so the receiver
			// relies entirely on the minor command to know this layout follows.
			info.Serialize(stream);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			// Success depends on DBPlayerDetailInfo.Unserialize consuming exactly what its
			// Serialize wrote. Any mismatch shifts every later read on the stream.
			if(!info.Unserialize(stream)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Body is a single sid; the same layout as DBPlayerNameToSuper, told apart only by minor
	/// command 5 versus 6.
	/// </summary>
	public class DBSavePlayerDetailInfo : DB
    {
        public const short MINOR_CMD = 5;
        public int sid;
        public DBSavePlayerDetailInfo()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(sid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref sid)){	return false;	}
			return true;
        }
    }
	
	public class DBPlayerNameToSuper : DB
    {
        public const short MINOR_CMD = 6;
        public int sid;
        public DBPlayerNameToSuper()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(sid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref sid)){	return false;	}
			return true;
        }
    }
	
	
	
	/// <summary>
	/// Same uid-then-sid body as DBGetPlayerDetailInfoReq under a different minor command.
	/// </summary>
	public class DBMailInsertReq : DB
    {
        public const short MINOR_CMD = 7;
        public int uid;
        public int sid;
        public DBMailInsertReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(sid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref sid)){	return false;	}
			return true;
        }
    }
	
	
	public class DBMailDeleteReq : DB
    {
        public const short MINOR_CMD = 8;
        public int uid;
        public int sid;
        /// <summary>
        /// Filled by Unserialize and written by Serialize with a count prefix; the reader accepts
        /// at most 10000 entries.
        /// </summary>
        public List<long> mailID = new List<long>();

        public DBMailDeleteReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            // The count is cast to Int16 before anything is written. Because the reader refuses
            // counts above 10000, keep the list at or below that size for the message to decode.
            Int16 mailID_count = (Int16)mailID.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(sid);
            // Count precedes the elements. For example, ids {5, 9} go out as the count 2, then 5,
            // then 9.
            stream.WriteCompressed(mailID_count);
            for(int i=0;i<mailID.Count;i++)
            {
                stream.WriteCompressed(mailID[i]);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref sid)){	return false;	}
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            // A zero or negative count is treated as an empty list, and the method still returns
            // true.
            if(count > 0)
            {
                // Larger counts are refused before any element is read, so a bad count cannot
                // drive a long read loop.
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    long value = 0;
                    if(!stream.ReadCompressed(ref value)){	return false;	}
                    // Values are appended, not assigned, so calling Unserialize twice on one
                    // instance accumulates ids from both messages.
                    mailID.Add(value);
                }
            }
			return true;
        }
    }
	
	public class DBMailUpdateStateReq : DB
    {
        public const short MINOR_CMD = 9;
        public int uid;
        public int sid;
        public List<long> mailID = new List<long>();
        public byte state;

        public DBMailUpdateStateReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            Int16 mailID_count = (Int16)mailID.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(sid);
            stream.WriteCompressed(mailID_count);
            for(int i=0;i<mailID.Count;i++)
            {
                stream.WriteCompressed(mailID[i]);
            }
			// state follows the whole id list, so a reader must get through every id before it can
			// reach it.
			stream.WriteCompressed(state);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref sid)){	return false;	}
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    long value = 0;
                    if(!stream.ReadCompressed(ref value)){	return false;	}
                    mailID.Add(value);
                }
            }
			// Read last to mirror Serialize, where state is written after the final id.
			if(!stream.ReadCompressed(ref state)){	return false;	}
			return true;
        }
    }
	
	
	
	
	public class DBGetALLRankListReq : DB
    {
        public const short MINOR_CMD = 10;
        /// <summary>
        /// type, skip and count are written and read in this declared order.
        /// </summary>
        public int type;
        public int skip;
        public int count;

        public DBGetALLRankListReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
			stream.WriteCompressed(skip);
			stream.WriteCompressed(count);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref type)){	return false;	}
			if(!stream.ReadCompressed(ref skip)){	return false;	}
			if(!stream.ReadCompressed(ref count)){	return false;	}
			return true;
        }
    }
	
	public class DBGetALLRankListRsp : DB
    {
        public const short MINOR_CMD = 11;

        public int type;
        public List<DBRankInfo> list = new List<DBRankInfo>();

        public DBGetALLRankListRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            // Only the type and the count are written directly; each DBRankInfo writes its own
            // fields after them.
            Int16 list_count = (Int16)list.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
            stream.WriteCompressed(list_count);
            for(int i=0;i<list.Count;i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref type)){	return false;	}
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    // Each entry gets a fresh DBRankInfo, so list elements never share state. A
                    // failure here returns false with the entries read so far left in the list.
                    DBRankInfo value = new DBRankInfo();
                    if(!value.Unserialize(stream)){	return false;	}
                    list.Add(value);
                }
            }
			return true;
        }
    }
	
	
	/// <summary>
	/// Body is just a counted list of DBRankInfo, with nothing before the count.
	/// </summary>
	public class DBUpdateRankListReq : DB
    {
        public const short MINOR_CMD = 12;
        public List<DBRankInfo> list = new List<DBRankInfo>();

        public DBUpdateRankListReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            Int16 list_count = (Int16)list.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
            stream.WriteCompressed(list_count);
            for(int i=0;i<list.Count;i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    DBRankInfo value = new DBRankInfo();
                    if(!value.Unserialize(stream)){	return false;	}
                    list.Add(value);
                }
            }
			return true;
        }
    }
	
	/// <summary>
	/// Body is uid then tankid, both compressed ints.
	/// </summary>
	public class DBTankDeleteReq : DB
    {
        public const short MINOR_CMD = 13;
        public int uid;
        public int tankid;

        public DBTankDeleteReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(tankid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref tankid)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Body is a single int, type.
	/// </summary>
	public class DBDelRankReq : DB
    {
        public const short MINOR_CMD = 14;
        public int type;

        public DBDelRankReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref type)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Two independent id lists, each with its own count prefix. The layout is uid, friends count,
	/// friends, friendApply count, friendApply.
	/// </summary>
	public class DBGetFriendListRsp : DB
    {
        public const short MINOR_CMD = 15;
        public int uid;
        public List<int> friends = new List<int>();
        public List<int> friendApply = new List<int>();

        public DBGetFriendListRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            // Both counts are taken before writing starts. The second is written only after every
            // entry of the first list.
            Int16 friends_count = (Int16)friends.Count;
            Int16 friendApply_count = (Int16)friendApply.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
            stream.WriteCompressed(friends_count);
            for(int i=0;i<friends.Count;i++)
            {
                stream.WriteCompressed(friends[i]);
            }
            stream.WriteCompressed(friendApply_count);
            for(int i=0;i<friendApply.Count;i++)
            {
                stream.WriteCompressed(friendApply[i]);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    int value = 0;
                    if(!stream.ReadCompressed(ref value)){	return false;	}
                    friends.Add(value);
                }
            }
            // A separate counter for the second list, with its own 10000 cap, so the whole message
            // can carry up to 20000 ids.
            Int16 count1 = 0;
            if(!stream.ReadCompressed(ref count1)){	return false;	}
            if(count1 > 0)
            {
                if(count1 > 10000){		return false;	}
                for (Int16 i = 0; i < count1; i++)
                {
                    int value = 0;
                    if(!stream.ReadCompressed(ref value)){	return false;	}
                    friendApply.Add(value);
                }
            }
			return true;
        }
    }
	
	/// <summary>
	/// Body is a single uid; the same layout as DBSaveFriendListReq under a different minor
	/// command.
	/// </summary>
	public class DBGetFriendListReq : DB
    {
        public const short MINOR_CMD = 16;
        public int uid;

        public DBGetFriendListReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			return true;
        }
    }
	
	public class DBSaveFriendListReq : DB
    {
        public const short MINOR_CMD = 17;
        public int uid;

        public DBSaveFriendListReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			return true;
        }
    }
	
	
	/// <summary>
	/// No body: Serialize writes only the two command numbers, and Unserialize reads nothing and
	/// always returns true.
	/// </summary>
	public class DBSaveClansReq : DB
    {
        public const short MINOR_CMD = 18;
        public DBSaveClansReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			return true;
        }
    }
	
	
	
	
	/// <summary>
	/// Body is a single int, id.
	/// </summary>
	public class DBDeleteClansReq : DB
    {
        public const short MINOR_CMD = 19;
        public int id;
        public DBDeleteClansReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(id);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref id)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Body is skip then count; unlike DBGetALLRankListReq there is no type field in front.
	/// </summary>
	public class DBGetALLClansListReq : DB
    {
        public const short MINOR_CMD = 20;
        public int skip;
        public int count;

        public DBGetALLClansListReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(skip);
			stream.WriteCompressed(count);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref skip)){	return false;	}
			if(!stream.ReadCompressed(ref count)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Body is a counted list of DBClansDetailInfo, each entry serializing itself.
	/// </summary>
	public class DBGetALLClansListRsp : DB
    {
        public const short MINOR_CMD = 21;
        public List<DBClansDetailInfo> list = new List<DBClansDetailInfo>();

        public DBGetALLClansListRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            Int16 list_count = (Int16)list.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
            stream.WriteCompressed(list_count);
            for(int i=0;i<list.Count;i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    // One new DBClansDetailInfo per entry. A failing entry stops the loop and
                    // returns false, leaving earlier entries in the list.
                    DBClansDetailInfo value = new DBClansDetailInfo();
                    if(!value.Unserialize(stream)){	return false;	}
                    list.Add(value);
                }
            }
			return true;
        }
    }

}

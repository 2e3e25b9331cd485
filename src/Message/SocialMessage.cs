/*
 * Defines the message types in the SocialServer command family, numbered 1 through 15 with no
 * gaps. Each class sets majorCmd and minorCmd in its constructor and writes MAJOR_CMD, MINOR_CMD,
 * then its body. Unserialize reads only the body, so the header has to be consumed before
 * dispatch. Bodies mix compressed ints and bytes, RakString values filled in place, single nested
 * structures, and lists sent as an Int16 count followed by elements. The reader rejects any list
 * count above 10000 and treats zero or negative counts as empty.
 */
using System;
using RakNet;
using Struct;
using System.Collections.Generic;

//SocialServer  ---------------------------------------------------
namespace Message
{
    /// <summary>
    /// Body is a counted list of FriendInfo, with nothing before the count.
    /// </summary>
    public class FriendsListRsp : SocialServer
    {
        public const short MINOR_CMD = 1;
        public List<FriendInfo> list = new List<FriendInfo>();

        public FriendsListRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }

        override public void Serialize(RakNet.BitStream stream)
        {
            // The Int16 count is computed first and then written after the header; each FriendInfo
            // then writes its own fields.
            Int16 list_count = (Int16)list.Count;
            stream.WriteCompressed(MAJOR_CMD);
            stream.WriteCompressed(MINOR_CMD);
            stream.WriteCompressed(list_count);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
            Int16 count = 0;
            if (!stream.ReadCompressed(ref count)) { return false; }
            if (count > 0)
            {
                // Refuses counts above 10000 before allocating anything. Entries are appended to
                // whatever the list already holds.
                if (count > 10000) { return false; }
                for (Int16 i = 0; i < count; i++)
                {
                    FriendInfo value = new FriendInfo();
                    if (!value.Unserialize(stream)) { return false; }
                    list.Add(value);
                }
            }
            return true;
        }
    }
    /// <summary>
    /// Body is one RakString, name, filled in place on read.
    /// </summary>
    public class FriendsSearchByNameReq : SocialServer
    {
        public const short MINOR_CMD = 2;
        public RakString name = new RakString();

        public FriendsSearchByNameReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            stream.WriteCompressed(MAJOR_CMD);
            stream.WriteCompressed(MINOR_CMD);
            stream.WriteCompressed(name);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
            if (!stream.ReadCompressed(name)) { return false; }
            return true;
        }
    }
    /// <summary>
    /// Body is a state byte followed by a counted FriendInfo list.
    /// </summary>
    public class FriendsSearchByNameRsp : SocialServer
    {
        public const short MINOR_CMD = 3;
        public byte state;
        public List<FriendInfo> list = new List<FriendInfo>();

        public FriendsSearchByNameRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            Int16 list_count = (Int16)list.Count;
            stream.WriteCompressed(MAJOR_CMD);
            stream.WriteCompressed(MINOR_CMD);
            stream.WriteCompressed(state);
            stream.WriteCompressed(list_count);
            for (int i = 0; i < list.Count; i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
            // state is read first because Serialize writes it before the count. Swapping these
            // would misread every following value.
            if (!stream.ReadCompressed(ref state)) { return false; }
            Int16 count = 0;
            if (!stream.ReadCompressed(ref count)) { return false; }
            if (count > 0)
            {
                if (count > 10000) { return false; }
                for (Int16 i = 0; i < count; i++)
                {
                    FriendInfo value = new FriendInfo();
                    if (!value.Unserialize(stream)) { return false; }
                    list.Add(value);
                }
            }
			return true;
        }
    }
	
	/// <summary>
	/// Body is a single uid; FriendsApplyAgreeReq and FriendsRemoveReqRsp share this layout and
	/// differ only in minor command.
	/// </summary>
	public class FriendsApplyAddReq : SocialServer
    {
        public const short MINOR_CMD = 4;
        public int uid;

        public FriendsApplyAddReq()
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
	/// Body is one FriendInfo with no count or flag in front of it.
	/// </summary>
	public class FriendsApplyAddRsp : SocialServer
    {
        public const short MINOR_CMD = 5;
        public FriendInfo info = new FriendInfo();

        public FriendsApplyAddRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			info.Serialize(stream);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			// Delegates entirely to FriendInfo, so its Serialize and Unserialize must stay
			// symmetric for this message to round-trip.
			if(!info.Unserialize(stream)){	return false;	}
			return true;
        }
    }
	
	public class FriendsApplyAgreeReq : SocialServer
    {
        public const short MINOR_CMD = 6;
        public int uid;

        public FriendsApplyAgreeReq()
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
	/// Same single-uid body as FriendsApplyAgreeReq; only minor command 7 versus 6 tells them
	/// apart.
	/// </summary>
	public class FriendsRemoveReqRsp : SocialServer
    {
        public const short MINOR_CMD = 7;
        public int uid;

        public FriendsRemoveReqRsp()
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
	/// Body is one RakString, content; it is created up front so ReadCompressed has an instance to
	/// fill.
	/// </summary>
	public class ChatWorldReq : SocialServer
    {
        public const short MINOR_CMD = 8;
        public RakString content = new RakString();
        public ChatWorldReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(content);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(content)){	return false;	}
			return true;
        }
    }
	/// <summary>
	/// Body is a counted list of ChatContentInfo entries.
	/// </summary>
	public class ChatWorldRsp : SocialServer
    {
        public const short MINOR_CMD = 9;
        public List<ChatContentInfo> list = new List<ChatContentInfo>();

        public ChatWorldRsp()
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
                    // A new ChatContentInfo per entry. A failed entry returns false with earlier
                    // entries kept in the list.
                    ChatContentInfo value = new ChatContentInfo();
                    if(!value.Unserialize(stream)){	return false;	}
                    list.Add(value);
                }
            }
			return true;
        }
    }
	
	/// <summary>
	/// Body is friendUid then content. The int must come first because the reader takes it before
	/// the string.
	/// </summary>
	public class ChatFriendReq : SocialServer
    {
        public const short MINOR_CMD = 10;
        public int friendUid;
        public RakString content = new RakString();
        public ChatFriendReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(friendUid);
			stream.WriteCompressed(content);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref friendUid)){	return false;	}
			if(!stream.ReadCompressed(content)){	return false;	}
			return true;
        }
    }
	/// <summary>
	/// Body is friendUid followed by a counted ChatContentInfo list, mirroring ChatFriendReq with a
	/// list in place of one string.
	/// </summary>
	public class ChatFriendRsp : SocialServer
    {
        public const short MINOR_CMD = 11;
        public int friendUid;
        public List<ChatContentInfo> list = new List<ChatContentInfo>();

        public ChatFriendRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            Int16 list_count = (Int16)list.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(friendUid);
            stream.WriteCompressed(list_count);
            for(int i=0;i<list.Count;i++)
            {
                list[i].Serialize(stream);
            }
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			// friendUid is read before the count because Serialize writes it first.
			if(!stream.ReadCompressed(ref friendUid)){	return false;	}
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    ChatContentInfo value = new ChatContentInfo();
                    if(!value.Unserialize(stream)){	return false;	}
                    list.Add(value);
                }
            }
			return true;
        }
    }
	
	/// <summary>
	/// The wire order is name, shortName, joinType, which differs from the declaration order. Keep
	/// Serialize and Unserialize aligned with each other, not with the field list.
	/// </summary>
	public class ClansCreateReq : SocialServer
    {
        public const short MINOR_CMD = 12;
        public byte joinType;
        public RakString name = new RakString();
        public RakString shortName = new RakString();
        public ClansCreateReq()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(name);
			stream.WriteCompressed(shortName);
			stream.WriteCompressed(joinType);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(name)){	return false;	}
			if(!stream.ReadCompressed(shortName)){	return false;	}
			if(!stream.ReadCompressed(ref joinType)){	return false;	}
			return true;
        }
    }
	
	/// <summary>
	/// Body is uid then a one-byte code.
	/// </summary>
	public class ClansCreateRsp : SocialServer
    {
        public const short MINOR_CMD = 13;
        public int uid;
        public byte code;

        public ClansCreateRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(code);
        }
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref uid)){	return false;	}
			if(!stream.ReadCompressed(ref code)){	return false;	}
			return true;
        }
    }
	/// <summary>
	/// Body is a single int, id.
	/// </summary>
	public class ClansDetailReq : SocialServer
    {
        public const short MINOR_CMD = 14;
        public int id;
        public ClansDetailReq()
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
	/// The largest body here. The layout is id, name, shortName, notice, joinType, maxPlayer, head,
	/// counted int list heads, totalScore, score, rank, counted ClansMember list, counted
	/// ClansApply list.
	/// </summary>
	public class ClansDetailRsp : SocialServer
    {
        public const short MINOR_CMD = 15;
        public int id;
        public RakString name = new RakString();
        public RakString shortName = new RakString();
        public RakString notice = new RakString();
        public byte joinType;
        public int maxPlayer;
        public int head;
        public List<int> heads = new List<int>();
        public int totalScore;
        public int score;
        public int rank;
        public List<ClansMember> members = new List<ClansMember>();
        public List<ClansApply> applys = new List<ClansApply>();

        public ClansDetailRsp()
        {
            majorCmd = MAJOR_CMD;
            minorCmd = MINOR_CMD;
        }
        override public void Serialize(RakNet.BitStream stream)
        {
            // All three counts are taken before writing begins. Each is written just ahead of its
            // own list, not grouped at the front.
            Int16 heads_count = (Int16)heads.Count;
            Int16 members_count = (Int16)members.Count;
            Int16 applys_count = (Int16)applys.Count;
			stream.WriteCompressed(MAJOR_CMD);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(id);
			stream.WriteCompressed(name);
			stream.WriteCompressed(shortName);
			stream.WriteCompressed(notice);
			stream.WriteCompressed(joinType);
			stream.WriteCompressed(maxPlayer);
			stream.WriteCompressed(head);
            // The heads count sits between head and totalScore, so the scalar fields after it are
            // only reachable once every head id has been read.
            stream.WriteCompressed(heads_count);
            for(int i=0;i<heads.Count;i++)
            {
                stream.WriteCompressed(heads[i]);
            }
			stream.WriteCompressed(totalScore);
			stream.WriteCompressed(score);
			stream.WriteCompressed(rank);
            stream.WriteCompressed(members_count);
            for(int i=0;i<members.Count;i++)
            {
                members[i].Serialize(stream);
            }
            // The applys list is written last, so a truncated stream shows up as a failure in this
            // final loop.
            stream.WriteCompressed(applys_count);
            for(int i=0;i<applys.Count;i++)
            {
                applys[i].Serialize(stream);
            }
        }
        /// <summary>
        /// Mirrors Serialize exactly. Any failed read, including one inside a ClansMember or
        /// ClansApply, returns false with everything read so far already stored on this instance.
        /// </summary>
        override public bool Unserialize(RakNet.BitStream stream)
        {
			if(!stream.ReadCompressed(ref id)){	return false;	}
			if(!stream.ReadCompressed(name)){	return false;	}
			if(!stream.ReadCompressed(shortName)){	return false;	}
			if(!stream.ReadCompressed(notice)){	return false;	}
			if(!stream.ReadCompressed(ref joinType)){	return false;	}
			if(!stream.ReadCompressed(ref maxPlayer)){	return false;	}
			if(!stream.ReadCompressed(ref head)){	return false;	}
            // First of three independent counters, each capped at 10000 on its own. Zero or
            // negative leaves that list empty.
            Int16 count = 0;
            if(!stream.ReadCompressed(ref count)){	return false;	}
            if(count > 0)
            {
                if(count > 10000){		return false;	}
                for (Int16 i = 0; i < count; i++)
                {
                    int value = 0;
                    if(!stream.ReadCompressed(ref value)){	return false;	}
                    heads.Add(value);
                }
            }
			if(!stream.ReadCompressed(ref totalScore)){	return false;	}
			if(!stream.ReadCompressed(ref score)){	return false;	}
			if(!stream.ReadCompressed(ref rank)){	return false;	}
            // The members count follows rank; each entry decodes through ClansMember.Unserialize.
            Int16 count1 = 0;
            if(!stream.ReadCompressed(ref count1)){	return false;	}
            if(count1 > 0)
            {
                if(count1 > 10000){		return false;	}
                for (Int16 i = 0; i < count1; i++)
                {
                    ClansMember value = new ClansMember();
                    if(!value.Unserialize(stream)){	return false;	}
                    members.Add(value);
                }
            }
            // The applys count is the final value in the message, and each entry decodes through
            // ClansApply.Unserialize.
            Int16 count2 = 0;
            if(!stream.ReadCompressed(ref count2)){	return false;	}
            if(count2 > 0)
            {
                if(count2 > 10000){		return false;	}
                for (Int16 i = 0; i < count2; i++)
                {
                    ClansApply value = new ClansApply();
                    if(!value.Unserialize(stream)){	return false;	}
                    applys.Add(value);
                }
            }
			return true;
        }
    }
}

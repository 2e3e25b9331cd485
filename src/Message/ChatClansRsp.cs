/*
 * Response with major 5, minor 43 carrying a list of chat entries, written as an Int16 count
 * followed by each entry's own encoding; Unserialize reads the count and the entries but not the
 * header.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
	public class ChatClansRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 43;
		public List<ChatContentInfo> list = new List<ChatContentInfo>();

		public ChatClansRsp()
		{
			majorCmd = 5;
			minorCmd = 43;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed((Int16) list.Count);
			for (int i = 0; i < list.Count; ++i)
			{
				list[i].Serialize(stream);
			}
		}

		public override Boolean Unserialize(BitStream stream)
		{
			Int16 size = 0;
			if (false == stream.ReadCompressed(ref size)) return false;
			// A count of zero or below adds nothing, and a count above 10000 fails before any
			// entry is read (12000 returns false). Entries are appended, so a reused instance
			// keeps older items, and a failure midway keeps those already added.
			if (size > 0)
			{
				if (size > 10000) return false;
				for (Int16 i = 0; i < size; ++i)
				{
					ChatContentInfo _info = new ChatContentInfo();
					if (false == _info.Unserialize(stream)) return false;
					list.Add(_info);
				}
			}
			return true;
		}
	}
}

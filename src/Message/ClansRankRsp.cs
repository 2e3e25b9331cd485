/*
 * Response with major 5, minor 37 carrying a list of clan rank entries, encoded as an Int16 count
 * followed by each entry's own Serialize output.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
	public class ClansRankRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 37;
		public List<ClansRankInfo> list = new List<ClansRankInfo>();

		public ClansRankRsp()
		{
			majorCmd = 5;
			minorCmd = 37;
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
			// Counts of zero or less read no entries, and counts above 10000 fail, so 10000 is the
			// largest accepted count. Decoded entries are appended to whatever the list already
			// holds.
			if (size > 0)
			{
				if (size > 10000) return false;
				for (Int16 i = 0; i < size; ++i)
				{
					ClansRankInfo _info = new ClansRankInfo();
					if (false == _info.Unserialize(stream)) return false;
					list.Add(_info);
				}
			}
			return true;
		}
	}
}

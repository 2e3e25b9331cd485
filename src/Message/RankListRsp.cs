/*
 * Response with major 5, minor 39 that carries type, offset and limit bytes and then an Int16
 * count of rank entries, followed by each entry's own encoding.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
	public class RankListRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 39;
		public Byte type;
		public Byte offset;
		public Byte limit;
		public List<RankInfo> list = new List<RankInfo>();

		public RankListRsp()
		{
			majorCmd = 5;
			minorCmd = 39;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
			stream.WriteCompressed(offset);
			stream.WriteCompressed(limit);
			stream.WriteCompressed((Int16) list.Count);
			for (int i = 0; i < list.Count; ++i)
			{
				list[i].Serialize(stream);
			}
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref type)) return false;
			if (false == stream.ReadCompressed(ref offset)) return false;
			if (false == stream.ReadCompressed(ref limit)) return false;
			Int16 size = 0;
			if (false == stream.ReadCompressed(ref size)) return false;
			// The three bytes are read before the count, so their order must match Serialize. A
			// count of zero or less adds no entries and a count over 10000 fails; with a count of
			// 2, two RankInfo reads run and both results are appended to list.
			if (size > 0)
			{
				if (size > 10000) return false;
				for (Int16 i = 0; i < size; ++i)
				{
					RankInfo _info = new RankInfo();
					if (false == _info.Unserialize(stream)) return false;
					list.Add(_info);
				}
			}
			return true;
		}
	}
}

/*
 * Response with major 5, minor 33 carrying a list of brief clan records, written as an Int16 count
 * and then each record.
 */
using System;
using System.Collections.Generic;
using RakNet;
using Struct;

namespace Message
{
	public class ClansSearchRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 33;
		public List<ClansBriefInfo> info = new List<ClansBriefInfo>();

		public ClansSearchRsp()
		{
			majorCmd = 5;
			minorCmd = 33;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed((Int16) info.Count);
			for (int i = 0; i < info.Count; ++i)
			{
				info[i].Serialize(stream);
			}
		}

		public override Boolean Unserialize(BitStream stream)
		{
			Int16 infoSize = 0;
			if (false == stream.ReadCompressed(ref infoSize)) return false;
			// A count of zero or less yields no records, and a count over 10000 makes the read
			// fail. For example, a count of 3 runs three ClansBriefInfo reads; if the second
			// fails, the first stays in info and false is returned.
			if (infoSize > 0)
			{
				if (infoSize > 10000) return false;
				for (Int16 i = 0; i < infoSize; ++i)
				{
					ClansBriefInfo _info = new ClansBriefInfo();
					if (false == _info.Unserialize(stream)) return false;
					info.Add(_info);
				}
			}
			return true;
		}
	}
}

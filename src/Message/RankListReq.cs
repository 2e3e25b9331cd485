/*
 * Request with major 5, minor 38 carrying three bytes: type, offset and limit. Because they are
 * bytes, offset and limit each range from 0 to 255. Unserialize reads them in write order from a
 * stream already past the header.
 */
using System;
using RakNet;

namespace Message
{
	public class RankListReq : SocialServer
	{
		public const Int16 MINOR_CMD = 38;
		public Byte type;
		public Byte offset;
		public Byte limit;

		public RankListReq()
		{
			majorCmd = 5;
			minorCmd = 38;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
			stream.WriteCompressed(offset);
			stream.WriteCompressed(limit);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref type)) return false;
			if (false == stream.ReadCompressed(ref offset)) return false;
			if (false == stream.ReadCompressed(ref limit)) return false;
			return true;
		}
	}
}

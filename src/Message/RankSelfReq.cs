/*
 * Request with major 5, minor 40 carrying one type byte; Serialize writes the header then type,
 * and Unserialize reads only type.
 */
using System;
using RakNet;

namespace Message
{
	public class RankSelfReq : SocialServer
	{
		public const Int16 MINOR_CMD = 40;
		public Byte type;

		public RankSelfReq()
		{
			majorCmd = 5;
			minorCmd = 40;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref type)) return false;
			return true;
		}
	}
}

/*
 * Request with major 5, minor 36 and no body; only the header is written, and Unserialize succeeds
 * without reading.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansRankReq : SocialServer
	{
		public const Int16 MINOR_CMD = 36;

		public ClansRankReq()
		{
			majorCmd = 5;
			minorCmd = 36;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			return true;
		}
	}
}

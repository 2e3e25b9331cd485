/*
 * Request with major 5, minor 19 and no body; Serialize writes only the header, and Unserialize
 * consumes nothing and returns true.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansBuyUpperLimitReq : SocialServer
	{
		public const Int16 MINOR_CMD = 19;

		public ClansBuyUpperLimitReq()
		{
			majorCmd = 5;
			minorCmd = 19;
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

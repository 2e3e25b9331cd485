/*
 * Request with major 5, minor 28 and no payload: Serialize writes just the header, and Unserialize
 * reads nothing and returns true.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansQuitReq : SocialServer
	{
		public const Int16 MINOR_CMD = 28;

		public ClansQuitReq()
		{
			majorCmd = 5;
			minorCmd = 28;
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

/*
 * Response with major 5, minor 29 carrying an Int32 uid and a name string. Unserialize reads uid
 * first and then fills the existing name object, matching the order Serialize uses after the
 * header.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansQuitRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 29;
		public Int32 uid;
		public RakString name = new RakString();

		public ClansQuitRsp()
		{
			majorCmd = 5;
			minorCmd = 29;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(name);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(name)) return false;
			return true;
		}
	}
}

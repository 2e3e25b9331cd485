/*
 * Response with major 5, minor 31 carrying a uid and a name string, written after the header in
 * that order; Unserialize reads the same two fields and returns false if either read fails.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansRemoveMemberRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 31;
		public Int32 uid;
		public RakString name = new RakString();

		public ClansRemoveMemberRsp()
		{
			majorCmd = 5;
			minorCmd = 31;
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

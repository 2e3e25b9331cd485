/*
 * Request with major 5, minor 30 carrying one Int32 uid; Serialize writes the header then uid, and
 * Unserialize expects a stream already past the header and reads only uid.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansRemoveMemberReq : SocialServer
	{
		public const Int16 MINOR_CMD = 30;
		public Int32 uid;

		public ClansRemoveMemberReq()
		{
			majorCmd = 5;
			minorCmd = 30;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			return true;
		}
	}
}

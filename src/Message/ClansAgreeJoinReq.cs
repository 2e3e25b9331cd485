/*
 * Request with major 5, minor 25 carrying one Int32 uid; Serialize emits the header then uid, and
 * Unserialize reads just the uid from a stream already past the header.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansAgreeJoinReq : SocialServer
	{
		public const Int16 MINOR_CMD = 25;
		public Int32 uid;

		public ClansAgreeJoinReq()
		{
			majorCmd = 5;
			minorCmd = 25;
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

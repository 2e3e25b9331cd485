/*
 * Message with major 5, minor 24 holding one Int32 id; the header precedes the id on write, and
 * Unserialize reads only the id, returning false if that read fails.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansApplyJoinReqRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 24;
		public Int32 id;

		public ClansApplyJoinReqRsp()
		{
			majorCmd = 5;
			minorCmd = 24;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(id);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref id)) return false;
			return true;
		}
	}
}

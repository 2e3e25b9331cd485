/*
 * Message with major 5, minor 18 carrying one head byte; Serialize prefixes the header, and
 * Unserialize reads only the byte, returning false if that read fails.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansModifyHeadReqRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 18;
		public Byte head;

		public ClansModifyHeadReqRsp()
		{
			majorCmd = 5;
			minorCmd = 18;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(head);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref head)) return false;
			return true;
		}
	}
}

/*
 * Request with major 5, minor 21 carrying one byte, head; Serialize writes the header and that
 * byte, and Unserialize reads back only the byte.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansBuyHeadReq : SocialServer
	{
		public const Int16 MINOR_CMD = 21;
		public Byte head;

		public ClansBuyHeadReq()
		{
			majorCmd = 5;
			minorCmd = 21;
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

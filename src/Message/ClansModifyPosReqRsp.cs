/*
 * Message with major 5, minor 23 carrying an Int32 uid then a pos byte; Serialize writes the
 * header before them, while Unserialize reads only uid and pos, in that order.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansModifyPosReqRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 23;
		public Int32 uid;
		public Byte pos;

		public ClansModifyPosReqRsp()
		{
			majorCmd = 5;
			minorCmd = 23;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(pos);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(ref pos)) return false;
			return true;
		}
	}
}

/*
 * Response with major 5, minor 22 carrying a head byte then an Int32 uid. Unserialize reads head
 * before uid, matching Serialize, and returns false as soon as either read fails.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansBuyHeadRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 22;
		public Byte head;
		public Int32 uid;

		public ClansBuyHeadRsp()
		{
			majorCmd = 5;
			minorCmd = 22;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(head);
			stream.WriteCompressed(uid);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref head)) return false;
			if (false == stream.ReadCompressed(ref uid)) return false;
			return true;
		}
	}
}

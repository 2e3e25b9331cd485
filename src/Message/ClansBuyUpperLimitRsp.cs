/*
 * Response with major 5, minor 20 carrying one Int32 uid after the header; Unserialize reads only
 * the uid and returns false if that read fails.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansBuyUpperLimitRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 20;
		public Int32 uid;

		public ClansBuyUpperLimitRsp()
		{
			majorCmd = 5;
			minorCmd = 20;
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

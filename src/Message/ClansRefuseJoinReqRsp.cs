/*
 * Message with major 5, minor 27 carrying an Int32 uid and a clanName string. After the header,
 * Serialize writes uid then clanName, and Unserialize reads them back in that order, returning
 * false on the first failed read.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansRefuseJoinReqRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 27;
		public Int32 uid;
		public RakString clanName = new RakString();

		public ClansRefuseJoinReqRsp()
		{
			majorCmd = 5;
			minorCmd = 27;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(clanName);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(clanName)) return false;
			return true;
		}
	}
}

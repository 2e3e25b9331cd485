/*
 * Response with major 5, minor 17 carrying uid and gold as Int32 and a code byte. Unserialize
 * reads uid, gold, then code, mirroring Serialize after its header; a failed read returns false
 * and leaves the earlier fields already updated.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansModifyInfoRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 17;
		public Int32 uid;
		public Int32 gold;
		public Byte code;

		public ClansModifyInfoRsp()
		{
			majorCmd = 5;
			minorCmd = 17;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(gold);
			stream.WriteCompressed(code);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(ref gold)) return false;
			if (false == stream.ReadCompressed(ref code)) return false;
			return true;
		}
	}
}

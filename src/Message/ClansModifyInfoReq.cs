/*
 * Request with major 5, minor 16 carrying three strings (name, shortName, notice) and a joinType
 * byte. Unserialize reads them in the exact order they are written and stops at the first failed
 * read.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansModifyInfoReq : SocialServer
	{
		public const Int16 MINOR_CMD = 16;
		public RakString name = new RakString();
		public RakString shortName = new RakString();
		public RakString notice = new RakString();
		public Byte joinType;

		public ClansModifyInfoReq()
		{
			majorCmd = 5;
			minorCmd = 16;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(name);
			stream.WriteCompressed(shortName);
			stream.WriteCompressed(notice);
			stream.WriteCompressed(joinType);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			// The strings are passed without ref, so each read fills the RakString object created
			// at declaration; if a later read fails, the earlier fields keep their new values.
			if (false == stream.ReadCompressed(name)) return false;
			if (false == stream.ReadCompressed(shortName)) return false;
			if (false == stream.ReadCompressed(notice)) return false;
			if (false == stream.ReadCompressed(ref joinType)) return false;
			return true;
		}
	}
}

/*
 * Response with major 5, minor 26 carrying a uid and a name string. Unserialize reads them in the
 * same order Serialize writes them after the header, so reordering either side breaks decoding.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansAgreeJoinRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 26;
		public Int32 uid;
		public RakString name = new RakString();

		public ClansAgreeJoinRsp()
		{
			majorCmd = 5;
			minorCmd = 26;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(name);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(name)) return false;
			return true;
		}
	}
}

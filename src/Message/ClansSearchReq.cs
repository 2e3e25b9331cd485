/*
 * Request with major 5, minor 32 carrying one name string; Serialize writes the header then name,
 * and Unserialize fills the existing name object from a stream already past the header.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansSearchReq : SocialServer
	{
		public const Int16 MINOR_CMD = 32;
		public RakString name = new RakString();

		public ClansSearchReq()
		{
			majorCmd = 5;
			minorCmd = 32;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(name);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(name)) return false;
			return true;
		}
	}
}

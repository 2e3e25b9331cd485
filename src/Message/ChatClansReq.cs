/*
 * Chat request message with major command 5 and minor 42 carrying one string; Serialize writes
 * that header before the content, but Unserialize reads only the content, so the stream must
 * already be past the header.
 */
using System;
using RakNet;

namespace Message
{
	public class ChatClansReq : SocialServer
	{
		public const Int16 MINOR_CMD = 42;
		public RakString content = new RakString();

		public ChatClansReq()
		{
			majorCmd = 5;
			minorCmd = 42;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(content);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(content)) return false;
			return true;
		}
	}
}

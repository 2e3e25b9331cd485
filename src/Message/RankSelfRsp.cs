/*
 * Response with major 5, minor 41 carrying a type byte and one nested self record. Unserialize
 * reads type, then has the preallocated self object decode itself in place, mirroring the order
 * Serialize uses.
 */
using System;
using RakNet;
using Struct;

namespace Message
{
	public class RankSelfRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 41;
		public Byte type;
		public RankSelfInfo self = new RankSelfInfo();

		public RankSelfRsp()
		{
			majorCmd = 5;
			minorCmd = 41;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(type);
			self.Serialize(stream);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref type)) return false;
			if (false == self.Unserialize(stream)) return false;
			return true;
		}
	}
}

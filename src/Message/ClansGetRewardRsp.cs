/*
 * Response with major 5, minor 35 carrying a uid and a reward, both Int32. Both sides use the
 * order uid then reward; since the two share a type, swapping the order on one side would silently
 * swap the values.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansGetRewardRsp : SocialServer
	{
		public const Int16 MINOR_CMD = 35;
		public Int32 uid;
		public Int32 reward;

		public ClansGetRewardRsp()
		{
			majorCmd = 5;
			minorCmd = 35;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(reward);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref uid)) return false;
			if (false == stream.ReadCompressed(ref reward)) return false;
			return true;
		}
	}
}

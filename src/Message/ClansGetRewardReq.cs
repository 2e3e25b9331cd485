/*
 * Request with major 5, minor 34 carrying one Int32 reward value; Serialize writes the header then
 * reward, and Unserialize reads only reward from a stream already past the header.
 */
using System;
using RakNet;

namespace Message
{
	public class ClansGetRewardReq : SocialServer
	{
		public const Int16 MINOR_CMD = 34;
		public Int32 reward;

		public ClansGetRewardReq()
		{
			majorCmd = 5;
			minorCmd = 34;
		}

		public override void Serialize(BitStream stream)
		{
			stream.WriteCompressed((Byte) 5);
			stream.WriteCompressed(MINOR_CMD);
			stream.WriteCompressed(reward);
		}

		public override Boolean Unserialize(BitStream stream)
		{
			if (false == stream.ReadCompressed(ref reward)) return false;
			return true;
		}
	}
}

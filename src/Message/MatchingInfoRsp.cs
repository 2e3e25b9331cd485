/*
 * Command 3/39 message holding a short type, a list of MatchingPlayerInfo entries and one
 * MatchingTankInfo. Serialize writes the header, the type, a short list count, each player entry
 * and then the tank info. Unserialize must follow that order, so the tank info is decoded only
 * after every player entry has been read.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class MatchingInfoRsp : Message.Logic {
        public const short MINOR_CMD = 39;
		public short type = 0;
		public List<Struct.MatchingPlayerInfo> playerInfo = new List<Struct.MatchingPlayerInfo> ();
		public Struct.MatchingTankInfo tankInfo = new Struct.MatchingTankInfo ();
		public MatchingInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 39;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)39);
            stream.WriteCompressed((short)this.type);
            stream.WriteCompressed((short)this.playerInfo.Count);
			for(int i = 0; i < this.playerInfo.Count; ++i) {
				playerInfo[i].Serialize(stream);
			}
			this.tankInfo.Serialize(stream);
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.type))
			{
				return false;
			}
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// A count of 0 or less skips the player loop but still goes on to decode tankInfo; a
			// count above 10000 fails before any entry is read.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
					Struct.MatchingPlayerInfo element = new Struct.MatchingPlayerInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.playerInfo.Add(element);
				}
			}
			// A failure here returns false even though all player entries were already added to
			// playerInfo.
			if(!this.tankInfo.Unserialize(stream))
			{
				return false;
			}
			return true;
		}
	}
}

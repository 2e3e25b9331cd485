/*
 * Command 3/16 message carrying one RoomInfo and a list of RoomPlayerInfo entries. Serialize
 * writes the header, the room info, a short player count and each player. Unserialize decodes the
 * room info first, then the count and that many players, appending each to players.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class RoomInfoRsp : Message.Logic {
        public const short MINOR_CMD = 16;
		public Struct.RoomInfo info = new Struct.RoomInfo ();
		public List<Struct.RoomPlayerInfo> players = new List<Struct.RoomPlayerInfo> ();

		public RoomInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 16;
		}
		public override void Serialize(RakNet.BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)16);
			this.info.Serialize(stream);
            stream.WriteCompressed((short)this.players.Count);
			for(int i = 0; i < this.players.Count; ++i) {
				players[i].Serialize(stream);
			}
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!this.info.Unserialize(stream))
			{
				return false;
			}
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// A count of 0 or less leaves players unchanged and still succeeds. A count above
			// 10000 fails, and any player entries decoded before a failure stay in the list.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
					Struct.RoomPlayerInfo element = new Struct.RoomPlayerInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.players.Add(element);
				}
			}
			return true;
		}
	}
}

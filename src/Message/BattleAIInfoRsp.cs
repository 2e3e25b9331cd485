/*
 * Carries a list of BattleRoomPlayerPro entries under major command 2, minor 20. Serialize writes
 * the command header, then a short count, then each entry. Unserialize reads back only the count
 * and the entries.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleAIInfoRsp:Battle {
		public new const short MINOR_CMD = 20;
		public List<BattleRoomPlayerPro> AI = new List<BattleRoomPlayerPro>();
		public BattleAIInfoRsp() {
			this.majorCmd = 2;
			this.minorCmd = 20;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)20);
			stream.WriteCompressed((short)AI.Count);
			for(int i1 = 0; i1 < AI.Count; ++i1) {
				AI[i1].Serialize(stream);
			}
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// A count of zero or below reads nothing, and a count above 10000 fails before any
				// entry is read. Entries are appended to what the list already holds, so a failed
				// entry read leaves the earlier ones in place.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						BattleRoomPlayerPro tmp;
						tmp = new BattleRoomPlayerPro();
						{
							if (!(tmp.Unserialize(stream))) {
								return false;
							}
						}
						this.AI.Add(tmp);
					}
				}
			}


			return true;
		}
	
	}
}

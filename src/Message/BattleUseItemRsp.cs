/*
 * Response for minor command 19 of major command 2 carrying a list of BattleItem. Serialize writes
 * the header, a short count and each item, and Unserialize reads the count and items.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleUseItemRsp:Battle {
		public new const short MINOR_CMD = 19;
		public List<BattleItem> items = new List<BattleItem>();
		public BattleUseItemRsp() {
			this.majorCmd = 2;
			this.minorCmd = 19;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)19);
			stream.WriteCompressed((short)items.Count);
			for(int i1 = 0; i1 < items.Count; ++i1) {
				items[i1].Serialize(stream);
			}
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// A count above 10000 fails, and zero or below adds nothing. Items are appended,
				// so one failed item leaves the earlier ones in place.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						BattleItem tmp;
						tmp = new BattleItem();
						{
							if (!(tmp.Unserialize(stream))) {
								return false;
							}
						}
						this.items.Add(tmp);
					}
				}
			}


			return true;
		}
	
	}
}

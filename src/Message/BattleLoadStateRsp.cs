/*
 * Response for minor command 8 of major command 2 holding a list of plain int uids. Each uid is
 * written directly with WriteCompressed after a short count, with no nested element type.
 */
using System;
using System.Collections.Generic;

namespace Message {
	public class BattleLoadStateRsp:Battle {
		public new const short MINOR_CMD = 8;
		public List<int> uid = new List<int>();
		public BattleLoadStateRsp() {
			this.majorCmd = 2;
			this.minorCmd = 8;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)8);
			stream.WriteCompressed((short)uid.Count);
			for(int i1 = 0; i1 < uid.Count; ++i1) {
				stream.WriteCompressed(uid[i1]);
			}
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// Zero or negative counts read nothing, and over 10000 fail. Read uids are
				// appended to what the list already holds.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						int tmp = new int();
						if (!(stream.ReadCompressed(ref tmp))) {
							return false;
						}
						this.uid.Add(tmp);
					}
				}
			}


			return true;
		}
	
	}
}

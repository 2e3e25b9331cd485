/*
 * Response for minor command 3 of major command 2 holding a type and a list of BattleBullet. On
 * the wire the list comes before type, unlike their declaration order.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleChangeBulletRsp:Battle {
		public new const short MINOR_CMD = 3;
		public int type;
		public List<BattleBullet> bullets = new List<BattleBullet>();
		public BattleChangeBulletRsp() {
			this.majorCmd = 2;
			this.minorCmd = 3;
		}	

		/// <summary>
		/// The short count and bullets precede type, and Unserialize relies on that same order.
		/// </summary>
		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)3);
			stream.WriteCompressed((short)bullets.Count);
			for(int i1 = 0; i1 < bullets.Count; ++i1) {
				bullets[i1].Serialize(stream);
			}

			stream.WriteCompressed(type);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// Counts of zero or below read no bullets, and counts over 10000 fail. Read
				// bullets are appended to the existing list.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						BattleBullet tmp;
						tmp = new BattleBullet();
						{
							if (!(tmp.Unserialize(stream))) {
								return false;
							}
						}
						this.bullets.Add(tmp);
					}
				}
			}

			if (!(stream.ReadCompressed(ref type))) {
				return false;
			}


			return true;
		}
	
	}
}

/*
 * Response for minor command 23 of major command 2 carrying a list of ServerLightTankInfo.
 * Serialize writes the header, a short count and the entries. Unserialize reads the count and then
 * each entry through its own Unserialize.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleLightInfoRsp:Battle {
		public new const short MINOR_CMD = 23;
		public List<ServerLightTankInfo> light = new List<ServerLightTankInfo>();
		public BattleLightInfoRsp() {
			this.majorCmd = 2;
			this.minorCmd = 23;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)23);
			stream.WriteCompressed((short)light.Count);
			for(int i1 = 0; i1 < light.Count; ++i1) {
				light[i1].Serialize(stream);
			}
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// Zero or negative counts read nothing, and over 10000 the read fails. Entries are
				// appended, and if one fails the earlier ones stay in the list.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						ServerLightTankInfo tmp;
						tmp = new ServerLightTankInfo();
						{
							if (!(tmp.Unserialize(stream))) {
								return false;
							}
						}
						this.light.Add(tmp);
					}
				}
			}


			return true;
		}
	
	}
}

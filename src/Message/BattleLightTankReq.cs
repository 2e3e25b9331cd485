/*
 * Request for minor command 21 of major command 2 with instanceID, aiID and a counted list of
 * ClientLightTankInfo. Serialize writes the command header, the two ints, a short count, then the
 * entries.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleLightTankReq:Battle {
		public new const short MINOR_CMD = 21;
		public int instanceID;
		public int aiID;
		public List<ClientLightTankInfo> light = new List<ClientLightTankInfo>();
		public BattleLightTankReq() {
			this.majorCmd = 2;
			this.minorCmd = 21;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)21);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(aiID);
			stream.WriteCompressed((short)light.Count);
			for(int i1 = 0; i1 < light.Count; ++i1) {
				light[i1].Serialize(stream);
			}
		}
	
	
		/// <summary>
		/// Mirrors Serialize from instanceID onward, without the header.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref aiID))) {
				return false;
			}

			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// Over 10000 entries the read is rejected, and zero or negative counts read none.
				// Entries go onto the end of the existing list.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i1 = 0; i1 < size; ++i1) {
						ClientLightTankInfo tmp;
						tmp = new ClientLightTankInfo();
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

/*
 * Request for minor command 14 of major command 2 with instanceID and aiID, then a nested
 * PlayerPositionSyncInfo, then distance.
 */
using Struct;

namespace Message {
	public class BattlePositionSyncReq:Battle {
		public new const short MINOR_CMD = 14;
		public int instanceID;
		public int aiID;
		/// <summary>
		/// Unserialize fills this existing instance rather than creating a new one.
		/// </summary>
		public PlayerPositionSyncInfo posInfo = new PlayerPositionSyncInfo();
		public int distance;
		public BattlePositionSyncReq() {
			this.majorCmd = 2;
			this.minorCmd = 14;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)14);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(aiID);
			posInfo.Serialize(stream);
			stream.WriteCompressed(distance);
		}
	
	
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref aiID))) {
				return false;
			}

			// The nested struct's own Unserialize consumes its fields here, so distance is read
			// only after it succeeds.
			if (!(posInfo.Unserialize(stream))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref distance))) {
				return false;
			}


			return true;
		}
	
	}
}

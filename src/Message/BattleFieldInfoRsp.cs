/*
 * Response for minor command 1 of major command 2. After five scalar fields it carries two counted
 * lists, first BattleRoomPlayerPro and then BattleRoomPlayerInfo. Serialize writes the command
 * header, the scalars, then each list as a short count followed by its elements. Unserialize reads
 * everything after the header in the same order and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using Struct;

namespace Message {
	public class BattleFieldInfoRsp:Battle {
		public new const short MINOR_CMD = 1;
		public int instanceID;
		public int battleID;
		public byte state;
		public long timestamp;
		public int remaintime;
		public List<BattleRoomPlayerPro> playerInfos = new List<BattleRoomPlayerPro>();
		public List<BattleRoomPlayerInfo> otherPlayerInfos = new List<BattleRoomPlayerInfo>();
		public BattleFieldInfoRsp() {
			this.majorCmd = 2;
			this.minorCmd = 1;
		}	

		public override void Serialize(RakNet.BitStream stream) {
			stream.WriteCompressed((byte)2);
			stream.WriteCompressed((short)1);
			stream.WriteCompressed(instanceID);
			stream.WriteCompressed(battleID);
			stream.WriteCompressed(state);
			stream.WriteCompressed(timestamp);
			stream.WriteCompressed(remaintime);
			// Each list gets its own count, and the playerInfos block must finish before the
			// otherPlayerInfos count, so reordering these blocks breaks Unserialize.
			stream.WriteCompressed((short)playerInfos.Count);
			for(int i1 = 0; i1 < playerInfos.Count; ++i1) {
				playerInfos[i1].Serialize(stream);
			}

			stream.WriteCompressed((short)otherPlayerInfos.Count);
			for(int i6 = 0; i6 < otherPlayerInfos.Count; ++i6) {
				otherPlayerInfos[i6].Serialize(stream);
			}
		}
	
	
		/// <summary>
		/// Scalars already read stay set if a later list read fails, and list entries are appended
		/// to any already held.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream) {
			if (!(stream.ReadCompressed(ref instanceID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref battleID))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref state))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref timestamp))) {
				return false;
			}

			if (!(stream.ReadCompressed(ref remaintime))) {
				return false;
			}


			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// Zero or negative counts add nothing, and counts over 10000 make the whole read
				// fail before this list's first element.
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
						this.playerInfos.Add(tmp);
					}
				}
			}

			{ 
				short size = 0;
				if (!(stream.ReadCompressed(ref size))) {
					return false;
				}
				// The second list uses the same limit. For example, a count of 10001 returns false
				// while playerInfos keeps what was read above.
				if (size > 0) {
					if (size > 10000) {
						return false;
					}

					for(short i6 = 0; i6 < size; ++i6) {
						BattleRoomPlayerInfo tmp;
						tmp = new BattleRoomPlayerInfo();
						{
							if (!(tmp.Unserialize(stream))) {
								return false;
							}
						}
						this.otherPlayerInfos.Add(tmp);
					}
				}
			}

			return true;
		}
	
	}
}

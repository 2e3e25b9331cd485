/*
 * Bundles a player's server, room, clan and record data with a MatchInfo and a TankForBattle so
 * the whole battle entry can travel as one BitStream payload. Serialize writes the scalar fields,
 * then delegates to match and then tank; Unserialize reads in the same sequence and fails if any
 * part, nested ones included, fails.
 */
namespace Struct{

	public class PlayerForBattle{

		public int serverid;
		public int roomid;
		public int uid;
		public RakNet.RakString name = new RakNet.RakString();
		public RakNet.RakString clanShortName = new RakNet.RakString();
		public int clanID;
		public int group;
		public byte team;
		public int winRate;
		public int winTimes;
		public int failTimes;
		public int matchScore;
		
		/// <summary>
		/// Both nested objects are created here because Unserialize calls their Unserialize methods
		/// directly and would throw on null.
		/// </summary>
		public MatchInfo match = new MatchInfo();
		public TankForBattle tank = new TankForBattle();
		
		
		public PlayerForBattle(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(serverid);
			stream.WriteCompressed(roomid);
			stream.WriteCompressed(uid);
			stream.WriteCompressed(name);
			stream.WriteCompressed(clanShortName);
			stream.WriteCompressed(clanID);
			stream.WriteCompressed(group);
			stream.WriteCompressed(winRate);
			stream.WriteCompressed(winTimes);
			stream.WriteCompressed(failTimes);
			stream.WriteCompressed(matchScore);
			// team is written after matchScore rather than next to group, where it is declared;
			// Unserialize reads it at this same position, so the two must change together.
			stream.WriteCompressed(team);
				
			match.Serialize(stream);
			tank.Serialize(stream);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref serverid)) return false;
			if(!stream.ReadCompressed(ref roomid)) return false;
			if(!stream.ReadCompressed(ref uid)) return false;
			if(!stream.ReadCompressed(name)) return false;
			if(!stream.ReadCompressed(clanShortName)) return false;
			if(!stream.ReadCompressed(ref clanID)) return false;
			if(!stream.ReadCompressed(ref group)) return false;
			if(!stream.ReadCompressed(ref winRate)) return false;
			if(!stream.ReadCompressed(ref winTimes)) return false;
			if(!stream.ReadCompressed(ref failTimes)) return false;
			if(!stream.ReadCompressed(ref matchScore)) return false;
			if(!stream.ReadCompressed(ref team)) return false;
				
			if(!match.Unserialize(stream)) return false;
			if(!tank.Unserialize(stream)) return false;
			
			return true;
		}
	}
}

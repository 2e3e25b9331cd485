/*
 * Pairs a uid with two lists of other uids, lightUid and radioUid, and moves them through a RakNet
 * BitStream. Each list goes out as a short count followed by that many compressed ints, first
 * lightUid, then radioUid.
 */
using System.Collections.Generic;

namespace Struct{

	public class ServerLightTankInfo{

		public int uid;
		public List<int> lightUid = new List<int>();
		public List<int> radioUid = new List<int>();
		
		public ServerLightTankInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(uid);
			
			stream.WriteCompressed((short)lightUid.Count);
			for(int i = 0; i < lightUid.Count; ++i){
				stream.WriteCompressed(lightUid[i]);
			}
			
			stream.WriteCompressed((short)radioUid.Count);
			for(int i = 0; i < radioUid.Count; ++i){
				stream.WriteCompressed(radioUid[i]);
			}
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid)) return false;
			
			short lightCount = 0;
			if(!stream.ReadCompressed(ref lightCount)) return false;
			// Counts of zero or below read nothing; over 10000 fails the whole read; ids are
			// appended to the existing list. For example, a count of 2 reads two ints into
			// lightUid.
			if(lightCount > 0){
				if(lightCount > 10000) return false;
				
				for(short i = 0; i < lightCount; ++i){
					int lightid = 0;
					if(!stream.ReadCompressed(ref lightid)) return false;
					lightUid.Add(lightid);
				}
			}
			
			short radioCount = 0;
			if(!stream.ReadCompressed(ref radioCount)) return false;
			if(radioCount > 0){
				if(radioCount > 10000) return false;
				
				for(short i = 0; i < radioCount; ++i){
					int radioid = 0;
					if(!stream.ReadCompressed(ref radioid)) return false;
					radioUid.Add(radioid);
				}
			}
			return true;
		}
	}
}

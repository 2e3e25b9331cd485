/*
 * Describes what a tank used or suffered in a battle: item and bullet lists plus a few scalar
 * fields, moved through a RakNet BitStream. Unlike most structs here, the two lists come first on
 * the wire, each as a short count followed by its elements, and the scalars follow in declaration
 * order.
 */
using System.Collections.Generic;

namespace Struct{

	public class BattleTankConsumeInfo{
	
		public List<BattleItem> items = new List<BattleItem>();
		public List<BattleBullet> bullets = new List<BattleBullet>();
		public int brokenPercent;
		public short sid;
		public bool pilotInjured;
		public byte coatingIndex;
		
		public BattleTankConsumeInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){			
			stream.WriteCompressed((short)items.Count);
			for(int i = 0; i < items.Count; ++i){
				items[i].Serialize(stream);
			}
			
			stream.WriteCompressed((short)bullets.Count);
			for(int i = 0; i < bullets.Count; ++i){
				bullets[i].Serialize(stream);
			}
			
			stream.WriteCompressed(brokenPercent);
			stream.WriteCompressed(sid);
			stream.WriteCompressed(pilotInjured);
			stream.WriteCompressed(coatingIndex);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			short itemCount = 0;
			if(!stream.ReadCompressed(ref itemCount)) return false;
			// Counts of zero or below read nothing; counts above 10000 fail the read; elements are
			// appended to whatever the lists already hold.
			if(itemCount > 0){
				if(itemCount > 10000) return false;
				
				for(short i = 0; i < itemCount; ++i){
					BattleItem item = new BattleItem();
					if(!item.Unserialize(stream)) return false;
					items.Add(item);
				}
			}
			
			short bulletCount = 0;
			if(!stream.ReadCompressed(ref bulletCount)) return false;
			if(bulletCount > 0){
				if(bulletCount > 10000) return false;
				
				for(short i = 0; i < bulletCount; ++i){
					BattleBullet bullet = new BattleBullet();
					if(!bullet.Unserialize(stream)) return false;
					bullets.Add(bullet);
				}
			}
			
			// Scalars are read only after both lists, matching the order Serialize uses.
			if(!stream.ReadCompressed(ref brokenPercent)) return false;			
			if(!stream.ReadCompressed(ref sid)) return false;	
			if(!stream.ReadCompressed(ref pilotInjured)) return false;
			if(!stream.ReadCompressed(ref coatingIndex)) return false;
			return true;
		}
	}
}

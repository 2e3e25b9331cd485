/*
 * Describes a tank as it enters battle: six IDLevel parts, lists of items, bullets, pilot skills,
 * coating ids, decorations and equip ids, and a pilot experience value, all sent through a RakNet
 * BitStream. Serialize writes id, then the six parts in fixed order, then each list as a short
 * count plus elements, with pilotExp between the decoration list and the equip list. Unserialize
 * follows exactly that sequence and returns false on the first failed read, oversized count or
 * failed nested read.
 */
using System.Collections.Generic;

namespace Struct{

	public class TankForBattle{

		public int id;
		/// <summary>
		/// Each part is created at declaration because Unserialize calls its Unserialize directly;
		/// the six go on the wire in the order Body, Gun, Turret, Radio, Engine, Track.
		/// </summary>
		public IDLevel BodyID = new IDLevel();
		public IDLevel GunID = new IDLevel();
		public IDLevel TurretID = new IDLevel();
		public IDLevel RadioID = new IDLevel();
		public IDLevel EngineID = new IDLevel();
		public IDLevel TrackID = new IDLevel();
		
		public List<BattleItem> items = new List<BattleItem>();
		public List<BattleBullet> bullets = new List<BattleBullet>();
		public List<PilotSkillInfo> pilotSkill = new List<PilotSkillInfo>();
		public List<int> CoatingID = new List<int>();
		public List<BattleDecorate> DecorateID = new List<BattleDecorate>();
		
		public int pilotExp;
		public List<int> equip = new List<int>();
		
		public TankForBattle(){
		}
		
		/// <summary>
		/// Every list count is cast to short before writing, and the reader accepts at most 10000
		/// per list, so each list must stay within that to be read back.
		/// </summary>
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(id);
			
			BodyID.Serialize(stream);
			GunID.Serialize(stream);
			TurretID.Serialize(stream);
			RadioID.Serialize(stream);
			EngineID.Serialize(stream);
			TrackID.Serialize(stream);
				
			stream.WriteCompressed((short)items.Count);
			for(int i = 0; i < items.Count; ++i){
				items[i].Serialize(stream);
			}
			
			stream.WriteCompressed((short)bullets.Count);
			for(int i = 0; i < bullets.Count; ++i){
				bullets[i].Serialize(stream);
			}
			
			stream.WriteCompressed((short)pilotSkill.Count);
			for(int i = 0; i < pilotSkill.Count; ++i){
				pilotSkill[i].Serialize(stream);
			}
			
			stream.WriteCompressed((short)CoatingID.Count);
			for(int i = 0; i < CoatingID.Count; ++i){
				stream.WriteCompressed(CoatingID[i]);
			}
			
			stream.WriteCompressed((short)DecorateID.Count);
			for(int i = 0; i < DecorateID.Count; ++i){
				DecorateID[i].Serialize(stream);
			}
			
			// pilotExp sits between the decoration list and the equip list on the wire; moving it
			// means moving the matching read in Unserialize.
			stream.WriteCompressed(pilotExp);
			
			stream.WriteCompressed((short)equip.Count);
			for(int i = 0; i < equip.Count; ++i){
				stream.WriteCompressed(equip[i]);
			}
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref id)) return false;
			
			if(!BodyID.Unserialize(stream)) return false;
			if(!GunID.Unserialize(stream)) return false;
			if(!TurretID.Unserialize(stream)) return false;
			if(!RadioID.Unserialize(stream)) return false;
			if(!EngineID.Unserialize(stream)) return false;
			if(!TrackID.Unserialize(stream)) return false;
			
			short itemCount = 0;
			if(!stream.ReadCompressed(ref itemCount)) return false;
			// Each list read follows one pattern: a count of zero or below reads nothing, a count
			// over 10000 fails, and elements are appended to the existing list rather than
			// replacing it.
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
			
			short pilotSkillCount = 0;
			if(!stream.ReadCompressed(ref pilotSkillCount)) return false;
			if(pilotSkillCount > 0){
				if(pilotSkillCount > 10000) return false;
				
				for(short i = 0; i < pilotSkillCount; ++i){
					PilotSkillInfo skillInfo = new PilotSkillInfo();
					if(!skillInfo.Unserialize(stream)) return false;
					pilotSkill.Add(skillInfo);
				}
			}
			
			short CoatingCount = 0;
			if(!stream.ReadCompressed(ref CoatingCount)) return false;
			if(CoatingCount > 0){
				if(CoatingCount > 10000) return false;
				
				for(short i = 0; i < CoatingCount; ++i){
					int Coati = 0;
					if(!stream.ReadCompressed(ref Coati)) return false;
					CoatingID.Add(Coati);
				}
			}
			
			short decorateCount = 0;
			if(!stream.ReadCompressed(ref decorateCount)) return false;
			if(decorateCount > 0){
				if(decorateCount > 10000) return false;
				
				for(short i = 0; i < decorateCount; ++i){
					BattleDecorate Decorate = new BattleDecorate();
					if(!Decorate.Unserialize(stream)) return false;
					DecorateID.Add(Decorate);
				}
			}
			
			if(!stream.ReadCompressed(ref pilotExp)) return false;
			
			short equipCount = 0;
			if(!stream.ReadCompressed(ref equipCount)) return false;
			if(equipCount > 0){
				if(equipCount > 10000) return false;
				
				for(short i = 0; i < equipCount; ++i){
					// This local id shadows the tank's id field inside the loop, so each equip id
					// lands in the list and the id read at the start stays unchanged.
					int id = 0;
					if(!stream.ReadCompressed(ref id)) return false;
					equip.Add(id);
				}
			}
			
			return true;
		}
	}
}

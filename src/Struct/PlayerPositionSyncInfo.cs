/*
 * Carries one tank position update, with body position and rotation as ints, turret and gun
 * values, a timestamp, speed and a reverse flag, and moves it through a RakNet BitStream.
 * Serialize and Unserialize use the same field order, and Unserialize returns false at the first
 * failed read.
 */
namespace Struct{

	public class PlayerPositionSyncInfo{
	
		public int bodyPosX;
		public int bodyPosY;
		public int bodyPosZ;
		
		public int bodyRotX;
		public int bodyRotY;
		public int bodyRotZ;
		
		public int turretY;
		public int gunX;
		
		/// <summary>
		/// The timestamp is a long, so it goes through the 64-bit WriteCompressed and
		/// ReadCompressed overloads while every other numeric field here is an int.
		/// </summary>
		public long timestamp;
		public int speed;
		public bool isReverse;
		
		public PlayerPositionSyncInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(bodyPosX);
			stream.WriteCompressed(bodyPosY);
			stream.WriteCompressed(bodyPosZ);
			stream.WriteCompressed(bodyRotX);
			stream.WriteCompressed(bodyRotY);
			stream.WriteCompressed(bodyRotZ);
			stream.WriteCompressed(turretY);
			stream.WriteCompressed(gunX);
			stream.WriteCompressed(timestamp);
			stream.WriteCompressed(speed);
			stream.WriteCompressed(isReverse);
		}
		public bool Unserialize(RakNet.BitStream stream){			
			if(!stream.ReadCompressed(ref bodyPosX)) return false;
			if(!stream.ReadCompressed(ref bodyPosY)) return false;
			if(!stream.ReadCompressed(ref bodyPosZ)) return false;
			if(!stream.ReadCompressed(ref bodyRotX)) return false;
			if(!stream.ReadCompressed(ref bodyRotY)) return false;
			if(!stream.ReadCompressed(ref bodyRotZ)) return false;
			if(!stream.ReadCompressed(ref turretY)) return false;
			if(!stream.ReadCompressed(ref gunX)) return false;
			if(!stream.ReadCompressed(ref timestamp)) return false;	
			if(!stream.ReadCompressed(ref speed)) return false;	
			if(!stream.ReadCompressed(ref isReverse)) return false;
			return true;
		}
	}
}

/*
 * Describes a room by type, id, state byte and battle id, and writes or reads those four values
 * through a RakNet BitStream in that order.
 */
namespace Struct{

	public class RoomInfo{
	
		public int type;
		public int roomid;
		public byte state;
		/// <summary>
		/// Starts at 0 until assigned; Serialize writes it either way.
		/// </summary>
		public int battleid = 0;
		
		public RoomInfo(){
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(type);
			stream.WriteCompressed(roomid);
			stream.WriteCompressed(state);
			stream.WriteCompressed(battleid);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref type)) return false;
			if(!stream.ReadCompressed(ref roomid)) return false;
			if(!stream.ReadCompressed(ref state)) return false;
			if(!stream.ReadCompressed(ref battleid)) return false;
			return true;
		}
	}
}

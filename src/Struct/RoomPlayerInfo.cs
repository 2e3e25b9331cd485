/*
 * Describes one player slot in a room (uid, name, clan short name, avatar, host and ready flags,
 * slot index and tank) and moves it through a RakNet BitStream in that order. Unserialize returns
 * false at the first failed read, so the two methods must keep the same field sequence.
 */
namespace Struct{

	public class RoomPlayerInfo{

		public int uid;
		/// <summary>
		/// Both strings are created up front because Unserialize fills them in place.
		/// </summary>
		public RakNet.RakString name = new RakNet.RakString();
		public RakNet.RakString clanShortName = new RakNet.RakString();
		public int avatarid;
		public bool host;
		public bool ready;
		public byte index;
		public int tankid;
		
		public RoomPlayerInfo(){
			
		}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(uid);
			stream.WriteCompressed(name);
			stream.WriteCompressed(clanShortName);
			stream.WriteCompressed(avatarid);
			stream.WriteCompressed(host);
			stream.WriteCompressed(ready);
			stream.WriteCompressed(index);
			stream.WriteCompressed(tankid);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref uid)) return false;
			if(!stream.ReadCompressed(name)) return false;
			if(!stream.ReadCompressed(clanShortName)) return false;
			if(!stream.ReadCompressed(ref avatarid)) return false;
			if(!stream.ReadCompressed(ref host)) return false;
			if(!stream.ReadCompressed(ref ready)) return false;
			if(!stream.ReadCompressed(ref index)) return false;
			if(!stream.ReadCompressed(ref tankid)) return false;
			return true;
		}
	}
}

/*
 * Carries one int and one RakString, written and read through a RakNet BitStream in that order.
 */
namespace Struct{

	public class MessageFillField{

		public int Integer;
		/// <summary>
		/// Created up front because Unserialize fills this instance in place rather than replacing
		/// it.
		/// </summary>
		public RakNet.RakString String = new RakNet.RakString();
		
		public MessageFillField(){}
		
		public void Serialize(RakNet.BitStream stream){
			stream.WriteCompressed(Integer);
			stream.WriteCompressed(String);
		}
		
		public bool Unserialize(RakNet.BitStream stream){
			if(!stream.ReadCompressed(ref Integer))return false;
			if(!stream.ReadCompressed(String))return false;
			return true;
		}
	}
}

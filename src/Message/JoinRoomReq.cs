/*
 * Logic-derived message with major 3 and minor 13, carrying a LogicRoomInfo and an inviting uid.
 * Serialize writes the header, the room info through its own Serialize, then the uid. Unserialize
 * reads the room info and then the uid.
 */
using Struct;
using RakNet;
namespace Message
{
	public class JoinRoomReq : Logic
	{
		public const short MINOR_CMD = 13;
		public Struct.LogicRoomInfo roomInfo = new Struct.LogicRoomInfo ();
		public int inviteUid;
		
		public JoinRoomReq ()
		{
			this.majorCmd = 3;
			this.minorCmd = 13;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)13);
			roomInfo.Serialize (stream);
			stream.WriteCompressed (inviteUid);
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!roomInfo.Unserialize (stream)) {
				return false;
			}
			if (!stream.ReadCompressed (ref inviteUid)) {
				return false;
			}
			return true;
		}
		
	}
}

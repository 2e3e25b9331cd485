/*
 * Command 3/33 message holding an int uid and a list of TankRecordInfo entries. Serialize writes
 * the header, uid, a short count and each entry. Unserialize reads uid, then the count, then that
 * many entries, appending each to info. A failure at any step returns false without undoing
 * earlier reads.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class PlayerRecordInfoRsp : Message.Logic {
        public const short MINOR_CMD = 33;
		public int   uid = 0;
		public List<Struct.TankRecordInfo> info = new List<Struct.TankRecordInfo> ();
		public PlayerRecordInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 33;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)33);
            stream.WriteCompressed((int)this.uid);
            stream.WriteCompressed((short)this.info.Count);
			for(int i = 0; i < this.info.Count; ++i) {
				info[i].Serialize(stream);
			}
		}
		public override bool Unserialize(BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.uid))
			{
				return false;
			}
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// Counts of 0 or less add nothing and still return true; counts above 10000 fail the
			// decode.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
					Struct.TankRecordInfo element = new Struct.TankRecordInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.info.Add(element);
				}
			}
			return true;
		}
	}
}

/*
 * Command 3/35 message holding an int tankid, a byte type, a bool autoBuy and a list of plain
 * ints. Serialize writes the header, the three scalars, a short count and then each int.
 * Unserialize reads back in that order, with each list value read as an int.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class TankItemSetReqRsp : Message.Logic {
        public const short MINOR_CMD = 35;
		public int tankid = 0;
		public byte type = 0;
        public bool autoBuy = false;
        public List<int> value = new List<int>();
		public TankItemSetReqRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 35;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)35);
            stream.WriteCompressed((int)this.tankid);
            stream.WriteCompressed((byte)this.type);
            stream.WriteCompressed((bool)this.autoBuy);
            stream.WriteCompressed((short)this.value.Count);
			for(int i = 0; i < this.value.Count; ++i) {
				// value is a List<int>, so the int overload is chosen here, which matches the int
				// element read back in Unserialize.
				stream.WriteCompressed(this.value[i]);
			}
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.tankid))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.type))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.autoBuy))
			{
				return false;
			}
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// A count of 0 or less reads no ints; a count above 10000 fails. Values read before a
			// failure stay appended to value.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
                    int element = 0;
					if(!stream.ReadCompressed(ref element)) {
						return false;
					}
					this.value.Add(element);
				}
			}
			return true;
		}
	}
}

/*
 * Command 3/37 message holding an int count followed by a list of KeyValue entries. Serialize
 * writes the header, the int, a short list length and each entry. Unserialize reads them back in
 * the same order, with each entry decoded by KeyValue.Unserialize.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class ExchangenGlobalExpReqRsp : Message.Logic {
        public const short MINOR_CMD = 37;
		public int count = 0;
		public List<Struct.KeyValue> tank = new List<Struct.KeyValue> ();
		public ExchangenGlobalExpReqRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 37;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)37);
            stream.WriteCompressed((int)this.count);
            stream.WriteCompressed((short)this.tank.Count);
			for(int i = 0; i < this.tank.Count; ++i) {
				tank[i].Serialize(stream);
			}
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.count))
			{
				return false;
			}
            // This local holds the list length and hides the field of the same name; the field was
            // already filled by the read above, and this value never replaces it.
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// A length of 0 or below reads no entries; a length above 10000 fails the decode.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
					Struct.KeyValue element = new Struct.KeyValue ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.tank.Add(element);
				}
			}
			return true;
		}
	}
}

/*
 * Command 3/31 message carrying a list of TankRecordInfo entries. Serialize writes the header, a
 * short count and each entry. Unserialize reads the count and then that many entries through
 * TankRecordInfo.Unserialize, appending each to tank.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class TankRecordInfoRsp : Message.Logic {
        public const short MINOR_CMD = 31;
		public List<Struct.TankRecordInfo> tank = new List<Struct.TankRecordInfo> ();
		public TankRecordInfoRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 31;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)31);
            stream.WriteCompressed((short)this.tank.Count);
			for(int i = 0; i < this.tank.Count; ++i) {
				tank[i].Serialize(stream);
			}
		}
		public override bool Unserialize(RakNet.BitStream stream)
		{
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// Counts of 0 or below leave tank as it was; counts above 10000 reject the message
			// before any entry is read.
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
					this.tank.Add(element);
				}
			}
			return true;
		}
	}
}

/*
 * Command 3/49 message with the same layout as the 3/48 task list: a short count, then
 * DailyTaskInfo records written and read one after another. Decoded records are appended to
 * whatever list already holds.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class DailyTaskUpdateRsp : Message.Logic {
        public const short MINOR_CMD = 49;
		public List<Struct.DailyTaskInfo> list = new List<Struct.DailyTaskInfo> ();
		public DailyTaskUpdateRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 49;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)49);
            stream.WriteCompressed((short)this.list.Count);
			for(int i = 0; i < this.list.Count; ++i) {
				list[i].Serialize(stream);
			}
		}
		public override bool Unserialize(BitStream stream)
		{
            short count = 0;
			if(!stream.ReadCompressed(ref count))
			{
				return false;
			}
			// If the count is 0 or below, no records are read; if it is above 10000, the message
			// is rejected before any record is read.
			if(count > 0)
			{
				if(count > 10000)
				{
					return false;
				}
				for(short i = 0; i < count; i++)
				{
					Struct.DailyTaskInfo element = new Struct.DailyTaskInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.list.Add(element);
				}
			}
			return true;
		}
	}
}

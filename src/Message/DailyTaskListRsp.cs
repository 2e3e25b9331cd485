/*
 * Command 3/48 message carrying a list of DailyTaskInfo records. Serialize writes the header, a
 * short element count and then each record. Unserialize reads that count and then decodes that
 * many records through DailyTaskInfo.Unserialize, appending each one to list.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class DailyTaskListRsp : Message.Logic {
        public const short MINOR_CMD = 48;
		public List<Struct.DailyTaskInfo> list = new List<Struct.DailyTaskInfo> ();
		public DailyTaskListRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 48;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)48);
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
			// A zero or negative count adds nothing and still succeeds. Counts above 10000 fail,
			// and a failure partway through leaves the records decoded so far in the list.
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

/*
 * Battle-derived message, major 2 and minor 31, carrying a list of KillInfo records. Serialize
 * writes the header, the count as Int16 and then each record. Unserialize reads the count and that
 * many records from a stream past the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleKillInfoRsp : Battle
	{
		public const short MINOR_CMD = 31;
		public List<KillInfo> info = new List<KillInfo> ();
		
		public BattleKillInfoRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 31;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)31);
			stream.WriteCompressed ((Int16)info.Count);
			for (int i = 0; i < info.Count; i++) {
				info [i].Serialize (stream);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// A count of zero or below adds nothing and succeeds. A count above 10000 fails before
			// any record is read.
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len; i++) {
					KillInfo item = new KillInfo ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.info.Add (item);
				}
			}
			return true;
		}
		
	}
}

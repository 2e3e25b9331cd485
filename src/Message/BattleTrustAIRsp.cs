/*
 * Battle-derived message, major 2 and minor 44, carrying a list of ints. Serialize writes the
 * header, the count as Int16 and each int. Unserialize reads the count and then that many ints
 * from a stream past the header.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class BattleTrustAIRsp : Battle
	{
		public const short MINOR_CMD = 44;
		public List<int> info = new List<int> ();
		
		public BattleTrustAIRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 44;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)44);
			stream.WriteCompressed ((Int16)info.Count);
			for (int i = 0; i < info.Count; i++) {
				stream.WriteCompressed (info [i]);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				// One variable is reused for every read. Because int is a value type, each Add
				// stores the value it holds at that moment.
				int item = 0;
				for (Int16 i = 0; i < len; i++) {
					if (!stream.ReadCompressed (ref item)) {
						return false;
					}
					this.info.Add (item);
				}
			}
			return true;
		}
		
	}
}

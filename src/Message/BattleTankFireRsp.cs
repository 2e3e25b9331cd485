/*
 * Battle-derived message with major 2 and minor 35, carrying a uid, an attack ID, an interval and
 * a TankAttrPair list. Serialize writes the header, the three ints, the Int16 count and each pair.
 * Unserialize reads these in the same order from a stream past the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleTankFireRsp : Battle
	{
		public const short MINOR_CMD = 35;
		public int uid;
		public int attackID;
		public int interval;
		public List<TankAttrPair> attr = new List<TankAttrPair> ();
		
		public BattleTankFireRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 35;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)35);
			stream.WriteCompressed (uid);
			stream.WriteCompressed (attackID);
			stream.WriteCompressed (interval);
			// The count goes out as Int16, and the reader rejects counts above 10000. attr must
			// therefore hold at most 10000 pairs to read back.
			stream.WriteCompressed ((Int16)attr.Count);
			for (int i = 0; i < attr.Count; i++) {
				attr [i].Serialize (stream);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref uid)) {
				return false;
			}
			if (!stream.ReadCompressed (ref attackID)) {
				return false;
			}
			if (!stream.ReadCompressed (ref interval)) {
				return false;
			}
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len; i++) {
					TankAttrPair item = new TankAttrPair ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.attr.Add (item);
				}
			}
			return true;
		}
		
	}
}

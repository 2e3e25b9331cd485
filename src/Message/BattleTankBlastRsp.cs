/*
 * Battle-derived message, major 2 and minor 36, carrying a uid, an attack ID and a TankAttrPair
 * list. Serialize writes the header, both ints, the count as Int16 and then each pair. Unserialize
 * reads the same sequence after the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleTankBlastRsp : Battle
	{
		public const short MINOR_CMD = 36;
		public int uid;
		public int attackID;
		public List<TankAttrPair> attr = new List<TankAttrPair> ();
		
		public BattleTankBlastRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 36;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)36);
			stream.WriteCompressed (uid);
			stream.WriteCompressed (attackID);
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
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// A count over 10000 fails, and a zero or negative count reads nothing. Pairs are
			// appended, so reading twice into one instance keeps the earlier pairs.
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

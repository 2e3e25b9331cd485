/*
 * Battle-derived message with major 2 and minor 34, carrying a uid, a TankPilot and a TankAttrPair
 * list. Serialize writes the header, the uid, the pilot through its own Serialize, then the Int16
 * count and each pair. Unserialize reads the uid, pilot, count and pairs in that order.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleTankPilotRsp : Battle
	{
		public const short MINOR_CMD = 34;
		public int uid;
		public TankPilot info = new TankPilot ();
		public List<TankAttrPair> attr = new List<TankAttrPair> ();
		
		public BattleTankPilotRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 34;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)34);
			stream.WriteCompressed (uid);
			info.Serialize (stream);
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
			if (!info.Unserialize (stream)) {
				return false;
			}
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// Counts above 10000 fail the read. Zero or negative counts add nothing and succeed.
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

/*
 * Battle-derived message with major 2 and minor 37, carrying a uid and a list of TankAttrPair
 * values. Serialize writes the header, the uid, the list count as Int16 and each pair. Unserialize
 * mirrors this after the header, appending parsed pairs to attr.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleTankAttrChangeRsp : Battle
	{
		public const short MINOR_CMD = 37;
		public int uid;
		public List<TankAttrPair> attr = new List<TankAttrPair> ();
		
		public BattleTankAttrChangeRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 37;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)37);
			stream.WriteCompressed (uid);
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
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// Counts of 0 or less read no pairs. Counts over 10000 fail before any pair is read.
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

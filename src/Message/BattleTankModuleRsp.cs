/*
 * Battle-derived message, major 2 and minor 33, carrying a uid, a TankModule and a TankAttrPair
 * list. Serialize writes the header, the uid, the module through its own Serialize, then the Int16
 * count and the pairs. Unserialize reads them in the same order after the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class BattleTankModuleRsp : Battle
	{
		public const short MINOR_CMD = 33;
		public int uid;
		public TankModule info = new TankModule ();
		public List<TankAttrPair> attr = new List<TankAttrPair> ();
		
		public BattleTankModuleRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 33;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)33);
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
			// The module is filled in place in the instance created with this message, and a
			// failure there aborts the whole read before the list.
			if (!info.Unserialize (stream)) {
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

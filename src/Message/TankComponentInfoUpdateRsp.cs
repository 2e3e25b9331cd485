/*
 * Logic-derived message with major 3 and minor 11, carrying a list of ComponentInfo. Serialize
 * writes the header, the count as Int16 and then each entry. Unserialize reads the count and that
 * many entries after the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;
namespace Message
{
	public class TankComponentInfoUpdateRsp : Logic
	{
		public const short MINOR_CMD = 11;
		public List<Struct.ComponentInfo> components = new List<Struct.ComponentInfo> ();
		
		public TankComponentInfoUpdateRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 11;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)11);
			stream.WriteCompressed ((Int16)components.Count);
			for (int i = 0; i < components.Count; i++) {
				components [i].Serialize (stream);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// More than 10000 entries fails the read, and zero or fewer adds none. A failure
			// partway leaves the entries read so far in the list.
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len; i++) {
					Struct.ComponentInfo item = new Struct.ComponentInfo ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.components.Add (item);
				}
			}
			return true;
		}
		
	}
}

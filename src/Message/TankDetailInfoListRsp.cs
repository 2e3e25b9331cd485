/*
 * Logic-derived message, major 3 and minor 1, carrying six IDLevel lists and a TankInfo list.
 * Serialize writes the header, then each list in turn as an Int16 count followed by its items.
 * Unserialize reads the seven count-and-items blocks in the same fixed order from a stream already
 * past the header. The order body, gun, turret, radio, engine, track, tanks is the wire format, so
 * reordering either method breaks the other.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;
namespace Message
{
	public class TankDetailInfoListRsp : Logic
	{
		public const short MINOR_CMD = 1;
		public List<Struct.IDLevel> BodyIDS = new List<Struct.IDLevel> ();
		public List<Struct.IDLevel> GunIDS = new List<Struct.IDLevel> ();
		public List<Struct.IDLevel> TurretS = new List<Struct.IDLevel> ();
		public List<Struct.IDLevel> RadioIDS = new List<Struct.IDLevel> ();
		public List<Struct.IDLevel> EngineIDS = new List<Struct.IDLevel> ();
		public List<Struct.IDLevel> TrackIDS = new List<Struct.IDLevel> ();
		public List<Struct.TankInfo> Tanks = new List<Struct.TankInfo> ();
		
		public TankDetailInfoListRsp ()
		{
			this.majorCmd = 3;
			this.minorCmd = 1;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)3);
			stream.WriteCompressed ((short)1);
			// Each count is cast to Int16, and the reader rejects any count above 10000. Every
			// list must therefore hold at most 10000 items to read back.
			stream.WriteCompressed ((Int16)BodyIDS.Count);
			for (int i = 0; i < BodyIDS.Count; i++) {
				BodyIDS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)GunIDS.Count);
			for (int i = 0; i < GunIDS.Count; i++) {
				GunIDS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)TurretS.Count);
			for (int i = 0; i < TurretS.Count; i++) {
				TurretS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)RadioIDS.Count);
			for (int i = 0; i < RadioIDS.Count; i++) {
				RadioIDS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)EngineIDS.Count);
			for (int i = 0; i < EngineIDS.Count; i++) {
				EngineIDS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)TrackIDS.Count);
			for (int i = 0; i < TrackIDS.Count; i++) {
				TrackIDS [i].Serialize (stream);
			}
			stream.WriteCompressed ((Int16)Tanks.Count);
			for (int i = 0; i < Tanks.Count; i++) {
				Tanks [i].Serialize (stream);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// Every block follows the same rule: a count of zero or less adds nothing, a count
			// over 10000 fails at once, and otherwise items are read and appended one by one.
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.BodyIDS.Add (item);
				}
			}
			// Each block has its own count variable. If a later block fails, the lists filled by
			// earlier blocks keep their items and the method returns false.
			Int16 len1 = 0;
			if (!stream.ReadCompressed (ref len1)) {
				return false;
			}
			if (len1 > 0) {
				if (len1 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len1; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.GunIDS.Add (item);
				}
			}
			Int16 len2 = 0;
			if (!stream.ReadCompressed (ref len2)) {
				return false;
			}
			if (len2 > 0) {
				if (len2 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len2; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.TurretS.Add (item);
				}
			}
			Int16 len3 = 0;
			if (!stream.ReadCompressed (ref len3)) {
				return false;
			}
			if (len3 > 0) {
				if (len3 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len3; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.RadioIDS.Add (item);
				}
			}
			Int16 len4 = 0;
			if (!stream.ReadCompressed (ref len4)) {
				return false;
			}
			if (len4 > 0) {
				if (len4 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len4; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.EngineIDS.Add (item);
				}
			}
			Int16 len5 = 0;
			if (!stream.ReadCompressed (ref len5)) {
				return false;
			}
			if (len5 > 0) {
				if (len5 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len5; i++) {
					Struct.IDLevel item = new Struct.IDLevel ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.TrackIDS.Add (item);
				}
			}
			Int16 len6 = 0;
			if (!stream.ReadCompressed (ref len6)) {
				return false;
			}
			if (len6 > 0) {
				if (len6 > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len6; i++) {
					// The last block differs in item type: it reads TankInfo records rather than
					// IDLevel, each through TankInfo's own Unserialize.
					Struct.TankInfo item = new Struct.TankInfo ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.Tanks.Add (item);
				}
			}
			// Success means all seven counts and their items were read. For example, counts 2, 0,
			// 1, 0, 0, 0, 3 read two bodies, one turret and three tanks.
			return true;
		}
		
	}
}

/*
 * Battle-derived message, major 2 and minor 30, carrying a uid, a message ID and a list of
 * MessageFillField entries. Serialize writes the header, both ints, the Int16 count and each
 * entry. Unserialize reads the same order from a stream already past the header.
 */
using System;
using System.Collections.Generic;
using Struct;
using RakNet;

namespace Message
{
	public class NotifyMessageRsp : Battle
	{
		public const short MINOR_CMD = 30;
		public int uid;
		public int messageID;
		public List<MessageFillField> field = new List<MessageFillField> ();
		
		public NotifyMessageRsp ()
		{
			this.majorCmd = 2;
			this.minorCmd = 30;
		}
		
		public override void Serialize (BitStream stream)
		{
			stream.WriteCompressed ((byte)2);
			stream.WriteCompressed ((short)30);
			stream.WriteCompressed (uid);
			stream.WriteCompressed (messageID);
			stream.WriteCompressed ((Int16)field.Count);
			for (int i = 0; i < field.Count; i++) {
				field [i].Serialize (stream);
			}
		}
		
		public override bool Unserialize (BitStream stream)
		{
			if (!stream.ReadCompressed (ref uid)) {
				return false;
			}
			if (!stream.ReadCompressed (ref messageID)) {
				return false;
			}
			Int16 len = 0;
			if (!stream.ReadCompressed (ref len)) {
				return false;
			}
			// A count over 10000 makes the read fail, and a zero or negative count leaves field
			// untouched. Entries are appended after any already present.
			if (len > 0) {
				if (len > 10000) {
					return false;
				}
				for (Int16 i = 0; i < len; i++) {
					MessageFillField item = new MessageFillField ();
					if (!item.Unserialize (stream)) {
						return false;
					}
					this.field.Add (item);
				}
			}
			return true;
		}
		
	}
}

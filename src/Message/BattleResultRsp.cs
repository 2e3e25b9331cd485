/*
 * Carries a battle's outcome over a RakNet BitStream: nine scalar fields followed by three counted
 * lists of result, consumption and gains records. Serialize writes the major command byte 0x03 and
 * the minor short 29, then the scalars, then each list as a short count followed by each element's
 * own Serialize. Unserialize reads the same body in the same order but starts at mapID, so the two
 * header values must already have been consumed from the stream. Nothing on the wire names a
 * field, so both methods must keep the same order and the same widths.
 */
using System;
using System.Collections.Generic;
using RakNet;

namespace Message
{
	public class BattleResultRsp : Message.Logic {
        /// <summary>
        /// MINOR_CMD repeats the literal 29 used in the constructor and in Serialize; all three
        /// must stay equal.
        /// </summary>
        public const short MINOR_CMD = 29;
		public int mapID = 0;
		public int instanceID = 0;
		public int time = 0;
		public int lastTime = 0;
		public byte aiCount = 0;
		public byte finishType = 0;
		public byte winGroup = 0;
		public byte battleType = 0;
		public byte level = 0;
		public List<Struct.BattleResultInfo> resultInfo = new List<Struct.BattleResultInfo> ();
		public List<Struct.BattleTankConsumeInfo> consumeInfo = new List<Struct.BattleTankConsumeInfo> ();
        public List<Struct.BattleGainsInfo> gains = new List<Struct.BattleGainsInfo>();
		public BattleResultRsp ()
		{
            this.majorCmd = 0x03;
            this.minorCmd = 29;
		}
		public override void Serialize(BitStream stream)
		{
            stream.WriteCompressed((byte)0x03);
            stream.WriteCompressed((short)29);
            stream.WriteCompressed((int)this.mapID);
            stream.WriteCompressed((int)this.instanceID);
            stream.WriteCompressed((int)this.time);
            stream.WriteCompressed((int)this.lastTime);
            stream.WriteCompressed((byte)this.aiCount);
            stream.WriteCompressed((byte)this.finishType);
            stream.WriteCompressed((byte)this.winGroup);
            stream.WriteCompressed((byte)this.battleType);
            stream.WriteCompressed((byte)this.level);
            // Each list length goes out as a short, which is the width Unserialize reads back
            // before it decodes that list's elements.
            stream.WriteCompressed((short)this.resultInfo.Count);
			for(int i = 0; i < this.resultInfo.Count; ++i) {
				resultInfo[i].Serialize(stream);
			}
            stream.WriteCompressed((short)this.consumeInfo.Count);
			for(int i = 0; i < this.consumeInfo.Count; ++i) {
				consumeInfo[i].Serialize(stream);
			}
            stream.WriteCompressed((short)this.gains.Count);
            for (int i = 0; i < this.gains.Count; ++i)
            {
				gains[i].Serialize(stream);
			}
		}
		/// <summary>
		/// Stops at the first failed read and returns false; fields and list entries decoded before
		/// that point keep their new values. Elements are appended, so on a reused instance the
		/// lists still hold entries from earlier decodes.
		/// </summary>
		public override bool Unserialize(RakNet.BitStream stream)
		{
			if(!stream.ReadCompressed(ref this.mapID))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.instanceID))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.time))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.lastTime))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.aiCount))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.finishType))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.winGroup))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.battleType))
			{
				return false;
			}
			if(!stream.ReadCompressed(ref this.level))
			{
				return false;
			}
            short resultCount = 0;
			if(!stream.ReadCompressed(ref resultCount))
			{
				return false;
			}
			// A zero or negative count reads no elements and leaves the list as it was. A count
			// above 10000 rejects the whole message, and the same checks apply to the other two
			// lists.
			if(resultCount > 0)
			{
				if(resultCount > 10000)
				{
					return false;
				}
				for(short i = 0; i < resultCount; i++)
				{
					Struct.BattleResultInfo element = new Struct.BattleResultInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.resultInfo.Add(element);
				}
			}
            short consumeCount = 0;
			if(!stream.ReadCompressed(ref consumeCount))
			{
				return false;
			}
			if(consumeCount > 0)
			{
				if(consumeCount > 10000)
				{
					return false;
				}
				for(short i = 0; i < consumeCount; i++)
				{
					Struct.BattleTankConsumeInfo element = new Struct.BattleTankConsumeInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.consumeInfo.Add(element);
				}
			}
            short gainCount = 0;
			if(!stream.ReadCompressed(ref gainCount))
			{
				return false;
			}
			if(gainCount > 0)
			{
				if(gainCount > 10000)
				{
					return false;
				}
				for(short i = 0; i < gainCount; i++)
				{
					Struct.BattleGainsInfo element = new Struct.BattleGainsInfo ();
					if(!element.Unserialize(stream)) {
						return false;
					}
					this.gains.Add(element);
				}
			}
			return true;
		}
	}
}

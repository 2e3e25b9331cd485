/*
 * Defines a protobuf-net message with three required unsigned integers, id, level and favor, under
 * tags 1 to 3. It is used as the element type of RankingChampionRankData.pilot, where each entry
 * is nested as its own length-prefixed message.
 */
using System;
using ProtoBuf;
// RankingChampionPilotData
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"RankingChampionPilotData")]
    public class RankingChampionPilotData : ProtoBuf.IExtensible
    {
        public RankingChampionPilotData() {}
        
        private uint _id;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _level;
        /// <summary>
        /// level and favor carry no range checks. Zero is written like any other value because both
        /// fields are required.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint level
        {
            get { return _level; }
            set { _level = value; }
        }
        private uint _favor;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"favor", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint favor
        {
            get { return _favor; }
            set { _favor = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Defines a protobuf-net message of required unsigned integers and two repeated lists. d_kill,
 * s_kill and m_kill are at tags 1 to 3, lists of Best_kill_info named best_commander and
 * best_corps are at tags 4 and 5, and mine_kill and corps_kill are at tags 6 and 7. The scalars
 * are always written even when they are zero. Each list element is nested as its own
 * length-prefixed message, and an empty list writes nothing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// WorldMapInfoRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"WorldMapInfoRsp")]
    public class WorldMapInfoRsp : ProtoBuf.IExtensible
    {
        public WorldMapInfoRsp() {}
        
        private uint _d_kill;
        /// <summary>
        /// Each of tags 1 to 3 is a separate varint. Nothing in this class derives one value from
        /// another or from the lists.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"d_kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint d_kill
        {
            get { return _d_kill; }
            set { _d_kill = value; }
        }
        private uint _s_kill;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"s_kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint s_kill
        {
            get { return _s_kill; }
            set { _s_kill = value; }
        }
        private uint _m_kill;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"m_kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint m_kill
        {
            get { return _m_kill; }
            set { _m_kill = value; }
        }
        /// <summary>
        /// Both Best_kill_info lists use the same element type but separate tags. An entry sent
        /// under tag 4 lands only in best_commander, and one sent under tag 5 lands only in
        /// best_corps.
        /// </summary>
        private readonly List<TankProtocol.Best_kill_info> _best_commander = new List<TankProtocol.Best_kill_info>();
        [ProtoBuf.ProtoMember(4, Name = @"best_commander", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.Best_kill_info> best_commander
        {
            get { return _best_commander; }
        }
  
        /// <summary>
        /// Get-only and starting empty, so decoding appends entries in the order they arrive.
        /// </summary>
        private readonly List<TankProtocol.Best_kill_info> _best_corps = new List<TankProtocol.Best_kill_info>();
        [ProtoBuf.ProtoMember(5, Name = @"best_corps", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.Best_kill_info> best_corps
        {
            get { return _best_corps; }
        }
  
        /// <summary>
        /// mine_kill and corps_kill follow the lists as tags 6 and 7. They are separate values, and
        /// nothing here sums them from the list contents.
        /// </summary>
        private uint _mine_kill;
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"mine_kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint mine_kill
        {
            get { return _mine_kill; }
            set { _mine_kill = value; }
        }
        private uint _corps_kill;
        [ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"corps_kill", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint corps_kill
        {
            get { return _corps_kill; }
            set { _corps_kill = value; }
        }
        /// <summary>
        /// Holds tags beyond 7 that this contract does not declare, so they are written back out on
        /// the next serialization.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

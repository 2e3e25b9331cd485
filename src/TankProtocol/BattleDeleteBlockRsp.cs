/*
 * The protobuf-net counterpart of BattleAddBlockRsp. Each field-1 entry adds one block id to the
 * id list, in wire order. A message naming no blocks yields an empty list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// BattleDeleteBlockRsp
namespace TankProtocol
{
    /// <summary>
    /// Ids of the scene blocks the battle server removes.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"BattleDeleteBlockRsp")]
    public class BattleDeleteBlockRsp : ProtoBuf.IExtensible
    {
        public BattleDeleteBlockRsp() {}
        
        /// <summary>
        /// The list is get-only and created here, so decoding fills it in place. Each uint is sent
        /// as a varint.
        /// </summary>
        private readonly List<uint> _id = new List<uint>();
        [ProtoBuf.ProtoMember(1, Name = @"id", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<uint> id
        {
            get { return _id; }
        }
        /// <summary>
        /// Holds unknown wire fields so that re-encoding keeps them.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

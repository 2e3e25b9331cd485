/*
 * A protobuf-net message contract. Deserializing adds one BlockData to data for each field-1
 * entry, in wire order. A message with no blocks leaves data empty rather than null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// BattleAddBlockRsp
namespace TankProtocol
{
    /// <summary>
    /// Blocks the battle server adds to the scene.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"BattleAddBlockRsp")]
    public class BattleAddBlockRsp : ProtoBuf.IExtensible
    {
        public BattleAddBlockRsp() {}
        
        /// <summary>
        /// There is no setter, so protobuf-net fills this list in place. The instance created here
        /// is the one callers always read.
        /// </summary>
        private readonly List<TankProtocol.BlockData> _data = new List<TankProtocol.BlockData>();
        [ProtoBuf.ProtoMember(1, Name = @"data", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.BlockData> data
        {
            get { return _data; }
        }
        /// <summary>
        /// Keeps fields this contract does not know, so they survive a decode and re-encode.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

using System;
using ProtoBuf;
// Pair
namespace TankProtocol
{
    /// <summary>
    /// One entry of BattlePvpResultRsp.items. No field of it is read by the client.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"Pair")]
    public class Pair : ProtoBuf.IExtensible
    {
        public Pair() {}
        
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

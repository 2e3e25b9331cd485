using System;
using ProtoBuf;
// QuickMatch
namespace TankProtocol
{
    /// <summary>
    /// This message has no fields, so it serializes to zero bytes and only its type carries
    /// meaning.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"QuickMatch")]
    public class QuickMatch : ProtoBuf.IExtensible
    {
        public QuickMatch() {}
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

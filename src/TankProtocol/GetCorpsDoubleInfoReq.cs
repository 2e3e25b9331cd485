/*
 * Declares no fields, so a serialized instance has no bytes of its own beyond any unknown fields
 * kept in its extension object.
 */
using System;
using ProtoBuf;
// GetCorpsDoubleInfoReq
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"GetCorpsDoubleInfoReq")]
    public class GetCorpsDoubleInfoReq : ProtoBuf.IExtensible
    {
        public GetCorpsDoubleInfoReq() {}
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Declares no fields, so a serialized instance has no bytes of its own beyond any unknown fields
 * kept in its extension object.
 */
using System;
using ProtoBuf;
// GetPilotDetailInfoReq
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"GetPilotDetailInfoReq")]
    public class GetPilotDetailInfoReq : ProtoBuf.IExtensible
    {
        public GetPilotDetailInfoReq() {}
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

using System;
using ProtoBuf;
// PilotIdFavor
namespace TankProtocol
{
    /// <summary>
    /// One entry of DeclareLoveRsp.pilotFavor. No field of it is read by the client.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"PilotIdFavor")]
    public class PilotIdFavor : ProtoBuf.IExtensible
    {
        public PilotIdFavor() {}
        
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

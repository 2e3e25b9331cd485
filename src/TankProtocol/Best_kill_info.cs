using System;
using ProtoBuf;
// Best_kill_info
namespace TankProtocol
{
    /// <summary>
    /// One entry of WorldMapInfoRsp.best_commander and best_corps. No field of it is read by the client.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"Best_kill_info")]
    public class Best_kill_info : ProtoBuf.IExtensible
    {
        public Best_kill_info() {}
        
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Defines a protobuf-net message whose only content is a repeated list of PilotDetailInfo entries
 * under tag 1, each encoded as a nested length-prefixed message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
// GetPilotDetailInfoRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"GetPilotDetailInfoRsp")]
    public class GetPilotDetailInfoRsp : ProtoBuf.IExtensible
    {
        public GetPilotDetailInfoRsp() {}
        /// <summary>
        /// The list is read-only and starts empty, so deserialization appends each incoming entry
        /// to it. When the list is empty, tag 1 is not written at all, and the message then
        /// serializes to no bytes.
        /// </summary>
        private readonly List<TankProtocol.PilotDetailInfo> _detail = new List<TankProtocol.PilotDetailInfo>();
        [ProtoBuf.ProtoMember(1, Name = @"detail", DataFormat = ProtoBuf.DataFormat.Default)]
        public List<TankProtocol.PilotDetailInfo> detail
        {
            get { return _detail; }
        }
  
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

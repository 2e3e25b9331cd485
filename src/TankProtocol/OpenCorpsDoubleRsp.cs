/*
 * Defines a protobuf-net message with two required unsigned integers, errorcode at tag 1 and
 * remaindoublecount at tag 2. Both are written as varints even when they are zero.
 */
using System;
using ProtoBuf;
// OpenCorpsDoubleRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"OpenCorpsDoubleRsp")]
    public class OpenCorpsDoubleRsp : ProtoBuf.IExtensible
    {
        public OpenCorpsDoubleRsp() {}
        
        private uint _errorcode;
        /// <summary>
        /// Nothing in this class ties errorcode to remaindoublecount. Both are always present on
        /// the wire, so a reader cannot tell an unset value from an explicit 0.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"errorcode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint errorcode
        {
            get { return _errorcode; }
            set { _errorcode = value; }
        }
        private uint _remaindoublecount;
        /// <summary>
        /// A remaindoublecount below 128 takes one varint byte after its tag byte.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"remaindoublecount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint remaindoublecount
        {
            get { return _remaindoublecount; }
            set { _remaindoublecount = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Defines a protobuf-net message that repeats taskid, tankid and pilotid from AssignSuccesspct
 * under the same tags 1 to 3 and adds successpct as tag 4. Because the first three tags line up, a
 * payload from either type decodes into the other's shared fields. A reader of the other type
 * keeps an extra tag 4 in its extension object.
 */
using System;
using ProtoBuf;
// AssignSuccesspctRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"AssignSuccesspctRsp")]
    public class AssignSuccesspctRsp : ProtoBuf.IExtensible
    {
        public AssignSuccesspctRsp() {}
        
        private uint _taskid;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }
        private uint _tankid;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"tankid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint tankid
        {
            get { return _tankid; }
            set { _tankid = value; }
        }
        private uint _pilotid;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"pilotid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint pilotid
        {
            get { return _pilotid; }
            set { _pilotid = value; }
        }
        private uint _successpct;
        /// <summary>
        /// TwosComplement on a uint gives a plain varint with seven value bits per byte. A
        /// successpct of 100 takes one byte, 128 takes two, and no declared range is enforced here.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"successpct", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint successpct
        {
            get { return _successpct; }
            set { _successpct = value; }
        }
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Defines a protobuf-net message holding three unsigned integers, id, taskid and result, under
 * wire tags 1, 2 and 3. The serializer reads and writes the public properties, and each property
 * only passes its value through to its private field.
 */
using System;
using ProtoBuf;
// AssignResultRsp
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"AssignResultRsp")]
    public class AssignResultRsp : ProtoBuf.IExtensible
    {
        public AssignResultRsp() {}
        
        private uint _id;
        /// <summary>
        /// IsRequired makes protobuf-net write this field even when it is zero, so an id of 0 still
        /// costs two bytes on the wire: one for the tag 1 header and one for the value.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        private uint _taskid;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"taskid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }
        private uint _result;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint result
        {
            get { return _result; }
            set { _result = value; }
        }
        /// <summary>
        /// Holds fields whose tags this contract does not declare, so they are written back out
        /// when the object is serialized again. It is created only when createIfMissing is true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * Defines a protobuf-net message with taskid, tankid and pilotid under tags 1 to 3. It has the
 * same three fields as AssignSuccesspctRsp, which adds successpct at tag 4. Each value is a uint
 * encoded as a varint, and because all three are required, each one is written even when it is
 * zero.
 */
using System;
using ProtoBuf;
// AssignSuccesspct
namespace TankProtocol
{
    [Serializable, ProtoBuf.ProtoContract(Name = @"AssignSuccesspct")]
    public class AssignSuccesspct : ProtoBuf.IExtensible
    {
        public AssignSuccesspct() {}
        
        private uint _taskid;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"taskid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }
        private uint _tankid;
        /// <summary>
        /// Tag numbers, not property names, identify fields on the wire. Renumbering tankid away
        /// from 2 would stop the message from matching any peer that still reads tag 2 as this
        /// value.
        /// </summary>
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
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

/*
 * One block in protobuf-net form. Two varint ids are followed by six 4-byte floats. Every member
 * is marked required, so each one is written even when it is 0. Example: a block with id 1 and
 * modelid 2 encodes to 2+2 bytes for the ids plus 6×5 bytes for the floats, 34 bytes in all.
 */
using System;
using ProtoBuf;
// BlockData
namespace TankProtocol
{
    /// <summary>
    /// One scene block of BattleAddBlockRsp: its id, model id, position and direction.
    /// </summary>
    [Serializable, ProtoBuf.ProtoContract(Name = @"BlockData")]
    public class BlockData : ProtoBuf.IExtensible
    {
        public BlockData() {}
        
        /// <summary>
        /// Field 1. TwosComplement on a uint is the plain varint, so values below 128 take one
        /// byte. This is the id that BattleDeleteBlockRsp.id later names.
        /// </summary>
        private uint _id;
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Field 2, encoded like id. It picks which model to place, while id names this placed
        /// instance.
        /// </summary>
        private uint _modelid;
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"modelid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public uint modelid
        {
            get { return _modelid; }
            set { _modelid = value; }
        }
        /// <summary>
        /// Fields 3 to 5 give the position. FixedSize stores each float as exactly four bytes,
        /// whatever its value.
        /// </summary>
        private float _x;
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"x", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float x
        {
            get { return _x; }
            set { _x = value; }
        }
        private float _y;
        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"y", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float y
        {
            get { return _y; }
            set { _y = value; }
        }
        private float _z;
        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"z", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float z
        {
            get { return _z; }
            set { _z = value; }
        }
        /// <summary>
        /// Fields 6 to 8 give the direction, with the same fixed four-byte encoding as the
        /// position.
        /// </summary>
        private float _dx;
        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"dx", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float dx
        {
            get { return _dx; }
            set { _dx = value; }
        }
        private float _dy;
        [ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"dy", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float dy
        {
            get { return _dy; }
            set { _dy = value; }
        }
        private float _dz;
        [ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"dz", DataFormat = ProtoBuf.DataFormat.FixedSize)]
        public float dz
        {
            get { return _dz; }
            set { _dz = value; }
        }
        /// <summary>
        /// Holds unknown wire fields so that re-encoding keeps them.
        /// </summary>
        private ProtoBuf.IExtension extensionObject; ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}

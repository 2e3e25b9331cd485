using System;
using ProtoBuf;
using NetCtrlType = System.Byte;
namespace TankProtocol 
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Hello")]
    public partial class Hello : global::ProtoBuf.IExtensible
	{

		private string _name;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _number;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int number
		{
			get { return _number; }
			set { _number = value; }
		}
		private TankProtocol.Vector2 _vector2;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"vector2", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public TankProtocol.Vector2 vector2
		{
			get { return _vector2; }
			set { _vector2 = value; }
		}
		private TankProtocol.Vector3 _vector3;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"vector3", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValueAttribute(null)]
		public TankProtocol.Vector3 vector3
		{
			get { return _vector3; }
			set { _vector3 = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Vector2")]
    public partial class Vector2 : global::ProtoBuf.IExtensible
	{

		private float _x;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float x
		{
			get { return _x; }
			set { _x = value; }
		}
		private float _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float y
		{
			get { return _y; }
			set { _y = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Vector3")]
    public partial class Vector3 : global::ProtoBuf.IExtensible
	{

		private float _x;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float x
		{
			get { return _x; }
			set { _x = value; }
		}
		private float _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float y
		{
			get { return _y; }
			set { _y = value; }
		}
		private float _z;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		public float z
		{
			get { return _z; }
			set { _z = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

/*
 * Defines a protobuf-net record of six unsigned numbers on tags 1 to 6: two pairs of tank ID and
 * level, then a type and a value. Every field is required, so each one is written even at 0, and a
 * reader can't tell an unset field from a real 0.
 */
using System;
using ProtoBuf;

namespace TankProtocol
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BattleHurtInfo")]
	public class BattleHurtInfo : global::ProtoBuf.IExtensible
	{
		public BattleHurtInfo() {}
		
		private uint _atkTankID;
		/// <summary>
		/// When every field is zero, the record still takes 12 bytes: six one-byte keys and six
		/// one-byte varint values.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"atkTankID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkTankID
		{
			get { return _atkTankID; }
			set { _atkTankID = value; }
		}
		private uint _atkTankLV;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"atkTankLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint atkTankLV
		{
			get { return _atkTankLV; }
			set { _atkTankLV = value; }
		}
		private uint _defTankID;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"defTankID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defTankID
		{
			get { return _defTankID; }
			set { _defTankID = value; }
		}
		private uint _defTankLV;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"defTankLV", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint defTankLV
		{
			get { return _defTankLV; }
			set { _defTankLV = value; }
		}
		private uint _type;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint type
		{
			get { return _type; }
			set { _type = value; }
		}
		private uint _value;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint value
		{
			get { return _value; }
			// Here value is the setter's implicit parameter, not this property, so the line stores
			// the incoming number instead of reading the property back.
			set { _value = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}

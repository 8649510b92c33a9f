/*
 * A protobuf-net message pairing a required attribute type, field 1, with an optional int value,
 * field 2, which defaults to 0.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c_attr")]
	public class c_attr : global::ProtoBuf.IExtensible
	{
		private e_attr_type _attr_type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public e_attr_type attr_type
		{
			get { return _attr_type; }
			set { _attr_type = value; }
		}
		private int _attr_value = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attr_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int attr_value
		{
			get { return _attr_value; }
			set { _attr_value = value; }
		}
        /// <summary>
        /// new_value has no ProtoMember attribute, so protobuf-net neither writes nor reads it; it
        /// lives only on the client object.
        /// </summary>
        public int new_value;
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Gives protobuf-net a place to store unknown fields met while reading this message.
		/// </summary>
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
	}
	
}

/*
 * Pairs an attr_key with a string value for protobuf-net. The key goes out as a varint of its enum
 * number and the value as a length-prefixed UTF-8 string.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One changed player attribute. The value is text and is parsed by the reader according to the
    /// key.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_player_attr")]
    public class p_player_attr : global::ProtoBuf.IExtensible
    {
        public p_player_attr() {}

        /// <summary>
        /// A key equal to attr_key_none is not written. An absent key reads back as attr_key_none
        /// because the initializer matches the declared default.
        /// </summary>
        private attr_key _attr_key = NetProtocal.attr_key.attr_key_none;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attr_key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.attr_key.attr_key_none)]
        public attr_key attr_key
        {
            get { return _attr_key; }
            set { _attr_key = value; }
        }
        /// <summary>
        /// Starts as an empty string rather than null, so a reader gets a string even when the
        /// field was absent; the setter itself still accepts null.
        /// </summary>
        private string _attr_value = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attr_value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string attr_value
        {
            get { return _attr_value; }
            set { _attr_value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

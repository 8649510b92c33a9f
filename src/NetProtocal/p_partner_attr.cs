/*
 * Pairs a partner attribute kind with an int value for protobuf-net. Both go out as varints, and
 * the kind is written as its enum's underlying number.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One changed partner attribute and its new value.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_partner_attr")]
    public class p_partner_attr : global::ProtoBuf.IExtensible
    {
        public p_partner_attr() {}

        /// <summary>
        /// The initializer and DefaultValue name the same member, so partner_attr_none is never
        /// written and an absent field reads back as partner_attr_none. Changing one without the
        /// other would make an absent field and a sent default read differently.
        /// </summary>
        private e_partner_attr _attr_type = NetProtocal.e_partner_attr.partner_attr_none;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"attr_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_partner_attr.partner_attr_none)]
        public e_partner_attr attr_type
        {
            get { return _attr_type; }
            set { _attr_type = value; }
        }
        private int _attr_value;
        /// <summary>
        /// A value of 0 is omitted on the wire and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"attr_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int attr_value
        {
            get { return _attr_value; }
            set { _attr_value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes a server notice that pairs a long id under tag 1 with a list of p_partner_attr entries
 * under tag 2, serialized by protobuf-net from the attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Changed attributes of one partner.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_partner_change_notice")]
    public class s2c_partner_change_notice : global::ProtoBuf.IExtensible
    {
        public s2c_partner_change_notice() {}

        private long _id;
        /// <summary>
        /// id defaults to 0 and a zero is not written, so a notice missing tag 1 reads as id 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private List<p_partner_attr> _attrs = new List<p_partner_attr>();
        /// <summary>
        /// Each attribute is its own length-delimited entry; an empty list sends no tag 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_partner_attr> attrs
        {
            get { return _attrs; }
            set { _attrs = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

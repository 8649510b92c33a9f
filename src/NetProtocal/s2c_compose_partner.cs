/*
 * Composition reply with a result code at tag 1 and a 64-bit partner id at tag 2. Both are
 * varint-encoded and left out when at their defaults.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the composition, with the unique id of the partner it made.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_compose_partner")]
    public class s2c_compose_partner : global::ProtoBuf.IExtensible
    {
        public s2c_compose_partner() {}

        /// <summary>
        /// Default ok, so success adds no bytes for this field, and a missing tag 1 reads as ok.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Zero is the default and is skipped on the wire, so a reply lacking tag 2 reads as id 0.
        /// Being a long, it holds ids beyond the int range without overflow.
        /// </summary>
        private long _reward_partner_unique_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_partner_unique_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long reward_partner_unique_id
        {
            get { return _reward_partner_unique_id; }
            set { _reward_partner_unique_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

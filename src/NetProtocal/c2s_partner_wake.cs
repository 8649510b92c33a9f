/*
 * Sends the id of one partner to awaken as tag 1 of a protobuf message. The extension object holds
 * any extra tags protobuf-net meets while decoding.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to awaken a partner.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_partner_wake")]
    public class c2s_partner_wake : global::ProtoBuf.IExtensible
    {
        public c2s_partner_wake() {}

        private long _id;
        /// <summary>
        /// An id of 0 equals the DefaultValue and is not serialized, so it cannot be told apart
        /// from a missing id.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Holds the partner id and skin id that the client sends to the server. protobuf-net maps each
 * property to its ProtoMember tag, so tags 1 and 2, not the property names, must match the
 * server's message definition.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to put a skin on a partner.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_partner_switch_skin")]
    public class c2s_partner_switch_skin : global::ProtoBuf.IExtensible
    {
        public c2s_partner_switch_skin() {}

        private long _id;
        /// <summary>
        /// With IsRequired false and a DefaultValue of 0, protobuf-net leaves an id of 0 off the
        /// wire, so the server reads it as unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _skin_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skin_id
        {
            get { return _skin_id; }
            set { _skin_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Asks to compose a partner. goods_id names the fragment item in field 1, and
 * partner_unique_id_list carries the material partners in repeated field 2 of a protobuf-net
 * message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to compose a partner from a fragment item and material partners.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_compose_partner")]
    public class c2s_compose_partner : global::ProtoBuf.IExtensible
    {
        public c2s_compose_partner() {}

        /// <summary>
        /// 0 is the DefaultValue and is left off the wire.
        /// </summary>
        private int _goods_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        /// <summary>
        /// Starts empty and stays non-null unless replaced. Each 64-bit id is a separate tagged
        /// entry in list order, so the order and any repeats reach the receiver unchanged.
        /// </summary>
        private List<long> _partner_unique_id_list = new List<long>();
        [global::ProtoBuf.ProtoMember(2, Name=@"partner_unique_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> partner_unique_id_list
        {
            get { return _partner_unique_id_list; }
            set { _partner_unique_id_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

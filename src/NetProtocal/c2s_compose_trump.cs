/*
 * Asks to compose a trump from the fragment item named by goods_id, field 1 of a protobuf-net
 * message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to compose a trump from its fragment item.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_compose_trump")]
    public class c2s_compose_trump : global::ProtoBuf.IExtensible
    {
        public c2s_compose_trump() {}

        /// <summary>
        /// Same field number and format as goods_id in c2s_compose_partner. 0 equals the
        /// DefaultValue and is not serialized.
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
        /// Keeps unknown fields from a received message so they are written back out.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

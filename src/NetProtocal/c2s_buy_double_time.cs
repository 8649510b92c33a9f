/*
 * Sends the kind of double experience time to buy, as field 1 of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to buy double experience time of one kind.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_buy_double_time")]
    public class c2s_buy_double_time : global::ProtoBuf.IExtensible
    {
        public c2s_buy_double_time() {}

        /// <summary>
        /// Plain varint. A type_id of 0 is the DefaultValue and is left out, so it reads back as 0
        /// on the other side whether it was set or not.
        /// </summary>
        private int _type_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

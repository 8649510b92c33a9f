/*
 * Locks or unlocks one partner, named by its 64-bit id in field 1, with the operation in field 2
 * of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to lock or unlock a partner; op is 1 to lock and 0 to unlock.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_partner_lock")]
    public class c2s_partner_lock : global::ProtoBuf.IExtensible
    {
        public c2s_partner_lock() {}

        /// <summary>
        /// Plain varint; an id of 0 is the DefaultValue and is left out.
        /// </summary>
        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 1 locks and 0 unlocks. Since 0 is the DefaultValue, an unlock request sends only the id,
        /// and the receiver reads op as 0.
        /// </summary>
        private int _op;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"op", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int op
        {
            get { return _op; }
            set { _op = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

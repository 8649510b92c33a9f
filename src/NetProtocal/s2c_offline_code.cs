/*
 * Describes a server notice holding a single int under tag 1, serialized by protobuf-net from its
 * attributes.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Notice that the server closed the session. reason is an offset into the common message
    /// table.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_offline_code")]
    public class s2c_offline_code : global::ProtoBuf.IExtensible
    {
        public s2c_offline_code() {}

        private int _reason;
        /// <summary>
        /// reason defaults to 0 and a zero is not written, so an empty notice reads back as reason
        /// 0; a negative reason would take ten bytes under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

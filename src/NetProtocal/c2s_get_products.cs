/*
 * Asks for the shop list, sending the version of the list the client has cached as field 1 of a
 * protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request for the shop list; version is the cached list's version, or -1 without one.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_products")]
    public class c2s_get_products : global::ProtoBuf.IExtensible
    {
        public c2s_get_products() {}

        /// <summary>
        /// -1 means no cached list, and TwosComplement writes it as a ten-byte varint. 0 equals the
        /// DefaultValue and is not written at all.
        /// </summary>
        private int _version;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

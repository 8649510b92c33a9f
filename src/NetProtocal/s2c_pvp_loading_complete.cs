/*
 * An empty protobuf-net message: it declares no fields, so its arrival is the whole signal, and
 * any fields a sender includes are kept only in the extension object.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Notice that every side has loaded.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_loading_complete")]
    public class s2c_pvp_loading_complete : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_loading_complete() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; the battle has loaded on this client.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_loading_complete")]
    public class c2s_pvp_loading_complete : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_loading_complete() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

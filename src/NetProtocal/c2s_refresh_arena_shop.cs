/*
 * An empty message: nothing is serialized, the message type alone makes the request, and any tags
 * received are kept only in the extension object.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; refreshes the arena shop goods.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_refresh_arena_shop")]
    public class c2s_refresh_arena_shop : global::ProtoBuf.IExtensible
    {
        public c2s_refresh_arena_shop() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

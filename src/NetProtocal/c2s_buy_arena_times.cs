/*
 * Declares an empty protobuf-net message whose arrival alone is the request. It serializes to zero
 * bytes unless the extension object holds unknown fields read earlier.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; buys more arena attempts.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_buy_arena_times")]
    public class c2s_buy_arena_times : global::ProtoBuf.IExtensible
    {
        public c2s_buy_arena_times() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

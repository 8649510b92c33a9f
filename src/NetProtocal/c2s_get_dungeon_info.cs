/*
 * An empty protobuf-net message asking for every dungeon's state. With nothing to set, it
 * serializes to zero bytes unless the extension object holds unknown fields.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; asks for every dungeon's state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_dungeon_info")]
    public class c2s_get_dungeon_info : global::ProtoBuf.IExtensible
    {
        public c2s_get_dungeon_info() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * An empty protobuf-net message requesting the friend list. Sending it needs no setup beyond the
 * constructor, and it serializes to zero bytes when no unknown fields are kept.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; asks for the friend list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_friend_list")]
    public class c2s_get_friend_list : global::ProtoBuf.IExtensible
    {
        public c2s_get_friend_list() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

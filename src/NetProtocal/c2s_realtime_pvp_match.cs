/*
 * Has no fields and encodes to an empty body, so the message type is the whole request.
 * protobuf-net still routes unknown tags to the extension object.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; starts looking for an opponent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_realtime_pvp_match")]
    public class c2s_realtime_pvp_match : global::ProtoBuf.IExtensible
    {
        public c2s_realtime_pvp_match() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Request message c2s_get_realtime_pvp_state with no fields, so it encodes to zero bytes and is
 * told apart only by its message type.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_get_realtime_pvp_state")]
    public class c2s_get_realtime_pvp_state : global::ProtoBuf.IExtensible
    {
        public c2s_get_realtime_pvp_state() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Request message c2s_get_realtime_pvp_info with no fields, so it encodes to zero bytes and only
 * its message type carries meaning. Unknown incoming fields are kept in extensionObject.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_get_realtime_pvp_info")]
    public class c2s_get_realtime_pvp_info : global::ProtoBuf.IExtensible
    {
        public c2s_get_realtime_pvp_info() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

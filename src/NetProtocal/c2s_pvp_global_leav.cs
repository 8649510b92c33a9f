/*
 * Message c2s_pvp_global_leav with no fields, so it encodes to zero bytes. The separate
 * s2c_pvp_global_leav_result message holds a single int result.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_pvp_global_leav")]
    public class c2s_pvp_global_leav : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_global_leav() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

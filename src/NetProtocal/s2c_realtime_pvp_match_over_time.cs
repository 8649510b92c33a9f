/*
 * A protobuf-net message with no declared fields, so receiving it is the signal itself; any extra
 * fields on the wire end up in the extension object.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Notice that no opponent was found in time.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_realtime_pvp_match_over_time")]
    public class s2c_realtime_pvp_match_over_time : global::ProtoBuf.IExtensible
    {
        public s2c_realtime_pvp_match_over_time() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

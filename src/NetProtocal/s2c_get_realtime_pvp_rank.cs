/*
 * Describes a server reply with a list of p_realtime_pvp_rank entries, serialized by protobuf-net
 * from its attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// One page of the score match ranking.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_realtime_pvp_rank")]
    public class s2c_get_realtime_pvp_rank : global::ProtoBuf.IExtensible
    {
        public s2c_get_realtime_pvp_rank() {}

        private List<p_realtime_pvp_rank> _ranks = new List<p_realtime_pvp_rank>();
        /// <summary>
        /// Tag 1 repeats unpacked, so the entries arrive in the order they were written and the
        /// list keeps that order; an empty page sends no bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"ranks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_realtime_pvp_rank> ranks
        {
            get { return _ranks; }
            set { _ranks = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes a server reply that carries a list of p_dungeon_info entries, serialized by
 * protobuf-net from its attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// State of every dungeon type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_dungeon_info")]
    public class s2c_get_dungeon_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_dungeon_info() {}

        private List<p_dungeon_info> _dungeons = new List<p_dungeon_info>();
        /// <summary>
        /// Tag 1 repeats unpacked, one length-delimited entry per dungeon; when protobuf-net merges
        /// into an existing instance, it appends to this list instead of replacing it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"dungeons", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_dungeon_info> dungeons
        {
            get { return _dungeons; }
            set { _dungeons = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

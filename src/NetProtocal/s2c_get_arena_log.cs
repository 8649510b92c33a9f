/*
 * Arena log reply that holds one repeated field of log records at tag 1. Each record is encoded as
 * a nested length-delimited message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// The player's arena battle log.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_arena_log")]
    public class s2c_get_arena_log : global::ProtoBuf.IExtensible
    {
        public s2c_get_arena_log() {}

        /// <summary>
        /// Starts empty, so a player with no log entries gets an empty list, not null. Entries keep
        /// their wire order.
        /// </summary>
        private List<p_arena_log> _log_list = new List<p_arena_log>();
        [global::ProtoBuf.ProtoMember(1, Name=@"log_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_arena_log> log_list
        {
            get { return _log_list; }
            set { _log_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

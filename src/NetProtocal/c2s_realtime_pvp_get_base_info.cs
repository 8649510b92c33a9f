/*
 * Sends one player id as a long under tag 1, encoded by protobuf-net.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request for the base info of the matched opponent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_realtime_pvp_get_base_info")]
    public class c2s_realtime_pvp_get_base_info : global::ProtoBuf.IExtensible
    {
        public c2s_realtime_pvp_get_base_info() {}

        private long _playerID;
        /// <summary>
        /// The wire name is playerID with this casing, unlike the snake_case names of the other
        /// messages. An id of 0 equals the DefaultValue and is left off, so the server sees tag 1
        /// as absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

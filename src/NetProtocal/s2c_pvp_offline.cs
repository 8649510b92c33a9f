/*
 * Announces that a player dropped out of a battle, carrying the player's id and a long time value
 * in a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Notice that a player went offline, and the server time until which the battle waits.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_offline")]
    public class s2c_pvp_offline : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_offline() {}

        /// <summary>
        /// Written as varint field 1 and omitted when zero.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// A 64-bit value; zero is the default and is omitted, so a reader cannot tell an explicit
        /// 0 from a missing time. Its units are not set by this class.
        /// </summary>
        private long _wait_til_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wait_til_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long wait_til_time
        {
            get { return _wait_til_time; }
            set { _wait_til_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

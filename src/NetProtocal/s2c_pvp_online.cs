/*
 * Announces that a player returned to a battle, with only the player's id in a protobuf-net
 * message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Notice that a player came back online.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_online")]
    public class s2c_pvp_online : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_online() {}

        /// <summary>
        /// The id is encoded as a varint; an id of zero equals DefaultValue, so it is skipped when
        /// writing and a missing field 1 reads as zero.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

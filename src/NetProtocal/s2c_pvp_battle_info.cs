/*
 * Delivers a battle's starting data by wrapping one c_battle_info in a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Start data of a battle.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_battle_info")]
    public class s2c_pvp_battle_info : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_battle_info() {}

        /// <summary>
        /// Encoded as a nested length-delimited message; it stays null until set, a null value is
        /// not written, and a message without field 1 leaves it null, so readers must check before
        /// use.
        /// </summary>
        private c_battle_info _battle_info;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battle_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public c_battle_info battle_info
        {
            get { return _battle_info; }
            set { _battle_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

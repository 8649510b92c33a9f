/*
 * One per-player record in s2c_pvp_debug.linghs, pairing a 64-bit player_id with an int linghuo;
 * both are required.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_debug_pvp_player_lingh")]
    public class c_debug_pvp_player_lingh : global::ProtoBuf.IExtensible
    {
        public c_debug_pvp_player_lingh() {}
        /// <summary>
        /// Same long type as c_battle_info.player_id_left and player_id_right, so ids from there
        /// fit without conversion.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Because the field is required, a linghuo of 0 is still written. A value of 150 encodes
        /// as bytes 10 96 01.
        /// </summary>
        private int _linghuo;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"linghuo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int linghuo
        {
            get { return _linghuo; }
            set { _linghuo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

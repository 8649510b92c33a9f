/*
 * Describes one battle action as a protobuf-net message: who acted, which unit released which
 * skill at which targets, and timing, round and flag values. Every scalar field starts at zero
 * with a matching zero DefaultValue, so protobuf-net writes only non-zero values and a reader sees
 * zero for any field that is absent. target_battle_ids is the only repeated field and is filled
 * into the list its initializer creates. Sender and reader match fields by the numbers 1 to 11 in
 * ProtoMember, not by property names, so renumbering breaks decoding.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One battle command as the server orders it, also replayed from
    /// c_battle_info.battle_commands.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_battle_command")]
    public class s2c_pvp_battle_command : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_battle_command() {}

        /// <summary>
        /// Because zero is never written, an index of 0 and a missing index look the same to a
        /// reader.
        /// </summary>
        private int _index;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Sent as a varint under TwosComplement; a negative id would cost ten bytes on the wire.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _click_target_battle_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"click_target_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int click_target_battle_id
        {
            get { return _click_target_battle_id; }
            set { _click_target_battle_id = value; }
        }
        private int _releaser_battle_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"releaser_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int releaser_battle_id
        {
            get { return _releaser_battle_id; }
            set { _releaser_battle_id = value; }
        }
        private int _skill_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        /// <summary>
        /// Starts as an empty list so readers can loop without a null check; protobuf-net appends
        /// each received id, and an empty list writes nothing. Without IsPacked, every id carries
        /// its own field-6 tag.
        /// </summary>
        private List<int> _target_battle_ids = new List<int>();
        [global::ProtoBuf.ProtoMember(6, Name=@"target_battle_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> target_battle_ids
        {
            get { return _target_battle_ids; }
            set { _target_battle_ids = value; }
        }
        /// <summary>
        /// A 64-bit value; like the other scalars, 0 is left out when writing.
        /// </summary>
        private long _server_time;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }
        private int _next_round;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"next_round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int next_round
        {
            get { return _next_round; }
            set { _next_round = value; }
        }
        /// <summary>
        /// is_server_auto, gm_type and gm_val are plain ints with no range enforced by this class.
        /// </summary>
        private int _is_server_auto;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"is_server_auto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_server_auto
        {
            get { return _is_server_auto; }
            set { _is_server_auto = value; }
        }
        private int _gm_type;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"gm_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gm_type
        {
            get { return _gm_type; }
            set { _gm_type = value; }
        }
        private int _gm_val;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"gm_val", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int gm_val
        {
            get { return _gm_val; }
            set { _gm_val = value; }
        }
        /// <summary>
        /// Protobuf-net keeps fields numbered outside 1 to 11 here, so they survive being read and
        /// written again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Carries a whole pvp battle as one protobuf message: config and random data, both players and
 * their actors, timing, buffs, an optional result, command and debug history, and each side's
 * focus id. It nests c_battle_actor_info, c_battle_actor_info_arr, c_begin_buff, c_pvp_result and
 * s2c_pvp_debug from this set. Every non-list field except pvp_result is required and written even
 * when zero, while the eight list fields write nothing when empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_battle_info")]
    public class c_battle_info : global::ProtoBuf.IExtensible
    {
        public c_battle_info() {}
        private int _pvp_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pvp_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pvp_type
        {
            get { return _pvp_type; }
            set { _pvp_type = value; }
        }
        private int _scene_cfg_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"scene_cfg_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int scene_cfg_id
        {
            get { return _scene_cfg_id; }
            set { _scene_cfg_id = value; }
        }
        /// <summary>
        /// Repeated ints, not packed: a list of 5 and 9 gives two field-3 varints, and wire order
        /// follows list order.
        /// </summary>
        private global::System.Collections.Generic.List<int> _random_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name = @"random_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> random_list
        {
            get { return _random_list; }
            set { _random_list = value; }
        }

        /// <summary>
        /// Required int sent next to random_list; nothing in this class checks it against that
        /// list's count.
        /// </summary>
        private int _random_index;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"random_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int random_index
        {
            get { return _random_index; }
            set { _random_index = value; }
        }
        /// <summary>
        /// The two player ids are separate required longs. player_id_left lines up with
        /// actor_infos_left, left_all_buffs, left_random_buffs and player_left_focus_bid by name
        /// only, since nothing here links them.
        /// </summary>
        private long _player_id_left;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"player_id_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id_left
        {
            get { return _player_id_left; }
            set { _player_id_left = value; }
        }
        private long _player_id_right;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"player_id_right", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id_right
        {
            get { return _player_id_right; }
            set { _player_id_right = value; }
        }
        /// <summary>
        /// Flat list: a left actor is read as actor_infos_left[i].
        /// </summary>
        private global::System.Collections.Generic.List<c_battle_actor_info> _actor_infos_left = new global::System.Collections.Generic.List<c_battle_actor_info>();
        [global::ProtoBuf.ProtoMember(7, Name = @"actor_infos_left", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_battle_actor_info> actor_infos_left
        {
            get { return _actor_infos_left; }
            set { _actor_infos_left = value; }
        }
        /// <summary>
        /// Unlike the left side, each element here is a c_battle_actor_info_arr group, so a right
        /// actor is read as actor_infos_right[i].actor_infos[j]. Two groups of three actors give
        /// two field-8 entries holding three actors each.
        /// </summary>
        private global::System.Collections.Generic.List<c_battle_actor_info_arr> _actor_infos_right = new global::System.Collections.Generic.List<c_battle_actor_info_arr>();
        [global::ProtoBuf.ProtoMember(8, Name = @"actor_infos_right", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_battle_actor_info_arr> actor_infos_right
        {
            get { return _actor_infos_right; }
            set { _actor_infos_right = value; }
        }
        private long _server_time;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long server_time
        {
            get { return _server_time; }
            set { _server_time = value; }
        }
        /// <summary>
        /// An int rather than a bool. Any value, including 0, is written because the field is
        /// required.
        /// </summary>
        private int _is_reconnect;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"is_reconnect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int is_reconnect
        {
            get { return _is_reconnect; }
            set { _is_reconnect = value; }
        }
        private int _max_turns;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"max_turns", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int max_turns
        {
            get { return _max_turns; }
            set { _max_turns = value; }
        }
        /// <summary>
        /// Required string written as length-prefixed UTF-8 bytes. It has no initializer, so a new
        /// instance starts with null here.
        /// </summary>
        private string _pvp_id;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"pvp_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string pvp_id
        {
            get { return _pvp_id; }
            set { _pvp_id = value; }
        }
        /// <summary>
        /// Both left buff lists are plain int lists with no right-side counterpart in this message;
        /// begin_buffs below groups buff ids per role instead.
        /// </summary>
        private global::System.Collections.Generic.List<int> _left_all_buffs = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(13, Name = @"left_all_buffs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> left_all_buffs
        {
            get { return _left_all_buffs; }
            set { _left_all_buffs = value; }
        }
        private global::System.Collections.Generic.List<int> _left_random_buffs = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(14, Name = @"left_random_buffs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> left_random_buffs
        {
            get { return _left_random_buffs; }
            set { _left_random_buffs = value; }
        }
        /// <summary>
        /// Each c_begin_buff pairs a role_id with its own cfg_buff_ids list and is written as one
        /// length-prefixed field 15.
        /// </summary>
        private global::System.Collections.Generic.List<c_begin_buff> _begin_buffs = new global::System.Collections.Generic.List<c_begin_buff>();
        [global::ProtoBuf.ProtoMember(15, Name = @"begin_buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_begin_buff> begin_buffs
        {
            get { return _begin_buffs; }
            set { _begin_buffs = value; }
        }
        /// <summary>
        /// Optional and null by default: a null result is skipped on write, and an absent field
        /// reads back as null. A null check therefore tells whether a result came with the battle.
        /// </summary>
        private c_pvp_result _pvp_result = null;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"pvp_result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public c_pvp_result pvp_result
        {
            get { return _pvp_result; }
            set { _pvp_result = value; }
        }
        /// <summary>
        /// Each s2c_pvp_battle_command is written as a length-prefixed field 17, in list order.
        /// </summary>
        private global::System.Collections.Generic.List<s2c_pvp_battle_command> _battle_commands = new global::System.Collections.Generic.List<s2c_pvp_battle_command>();
        [global::ProtoBuf.ProtoMember(17, Name = @"battle_commands", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<s2c_pvp_battle_command> battle_commands
        {
            get { return _battle_commands; }
            set { _battle_commands = value; }
        }
        /// <summary>
        /// Each s2c_pvp_debug here carries its own turn and rand_index, plus lists of per-player,
        /// buff and order records.
        /// </summary>
        private global::System.Collections.Generic.List<s2c_pvp_debug> _debugs = new global::System.Collections.Generic.List<s2c_pvp_debug>();
        [global::ProtoBuf.ProtoMember(18, Name = @"debugs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<s2c_pvp_debug> debugs
        {
            get { return _debugs; }
            set { _debugs = value; }
        }
        /// <summary>
        /// speed here is an int, while c_debug_pvp_order.speed is a long, so copying a value from
        /// there into here needs a cast.
        /// </summary>
        private int _speed;
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// Both focus ids are required, so 0 is still written for either side. Their type matches
        /// the int battle_id of c2s_pvp_change_focus.
        /// </summary>
        private int _player_left_focus_bid;
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"player_left_focus_bid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_left_focus_bid
        {
            get { return _player_left_focus_bid; }
            set { _player_left_focus_bid = value; }
        }
        private int _player_right_focus_bid;
        [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"player_right_focus_bid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int player_right_focus_bid
        {
            get { return _player_right_focus_bid; }
            set { _player_right_focus_bid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Describes one arena opponent in a message that can carry either a real player or a robot.
 * player_id and player_module_info serve the first case; robot_name, robot_head,
 * arena_major_robot_id and arena_partner_robot_list serve the second. protobuf-net decodes tags 1
 * to 7 into these properties, and nothing here enforces that only one set is filled, so a reader
 * picks the set by checking player_id. Unknown tags are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One arena opponent. A player_id above zero is a real player described by player_module_info;
    /// otherwise it is a robot described by the robot fields.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_arena_player_info")]
    public class p_arena_player_info : global::ProtoBuf.IExtensible
    {
        public p_arena_player_info() {}

        private long _player_id;
        /// <summary>
        /// A missing tag 1 decodes to 0, the DefaultValue. That is not above zero, so such an entry
        /// is treated as a robot.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _rank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private c_player_module_info _player_module_info;
        /// <summary>
        /// Null unless tag 3 arrives, so a reader that touches it without checking player_id can
        /// meet null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_module_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public c_player_module_info player_module_info
        {
            get { return _player_module_info; }
            set { _player_module_info = value; }
        }
        private string _robot_name = string.Empty;
        /// <summary>
        /// The robot text fields default to string.Empty and are omitted when empty, so a real
        /// player entry sent without them reads back as empty strings, not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"robot_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string robot_name
        {
            get { return _robot_name; }
            set { _robot_name = value; }
        }
        private string _robot_head = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"robot_head", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string robot_head
        {
            get { return _robot_head; }
            set { _robot_head = value; }
        }
        private int _arena_major_robot_id;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"arena_major_robot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int arena_major_robot_id
        {
            get { return _arena_major_robot_id; }
            set { _arena_major_robot_id = value; }
        }
        /// <summary>
        /// Starts empty, so a real player entry decodes with an empty list rather than null. Each
        /// p_arena_robot_partner is its own nested tag 7 message.
        /// </summary>
        private List<p_arena_robot_partner> _arena_partner_robot_list = new List<p_arena_robot_partner>();
        [global::ProtoBuf.ProtoMember(7, Name=@"arena_partner_robot_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_arena_robot_partner> arena_partner_robot_list
        {
            get { return _arena_partner_robot_list; }
            set { _arena_partner_robot_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

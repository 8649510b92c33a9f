/*
 * Describes one battle actor for protobuf-net, mixing plain ids and config ids with a skill list
 * and a nested c_hero. Instances travel inside c_battle_actor_info_arr and in
 * c_battle_info.actor_infos_left. All fields except skillIds and battle_id are required, so they
 * are written even when zero.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_battle_actor_info")]
    public class c_battle_actor_info : global::ProtoBuf.IExtensible
    {
        public c_battle_actor_info() {}
        /// <summary>
        /// 64-bit id encoded as a TwosComplement varint. Small positive values stay short, while
        /// any negative id takes ten bytes.
        /// </summary>
        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _side;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"side", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int side
        {
            get { return _side; }
            set { _side = value; }
        }
        private int _actor_type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"actor_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int actor_type
        {
            get { return _actor_type; }
            set { _actor_type = value; }
        }
        /// <summary>
        /// battle_cfg_id and cfg_id are two independent required ints; nothing in this class ties
        /// one to the other.
        /// </summary>
        private int _battle_cfg_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"battle_cfg_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_cfg_id
        {
            get { return _battle_cfg_id; }
            set { _battle_cfg_id = value; }
        }
        private int _cfg_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"cfg_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int cfg_id
        {
            get { return _cfg_id; }
            set { _cfg_id = value; }
        }
        private global::System.Collections.Generic.List<int> _skillIds = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Repeated, not packed: skill ids 101, 102 and 103 become three separate field-6 varints.
        /// An empty list writes nothing and reads back as the empty list from the initializer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name = @"skillIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> skillIds
        {
            get { return _skillIds; }
            set { _skillIds = value; }
        }

        private int _pos_id;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"pos_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pos_id
        {
            get { return _pos_id; }
            set { _pos_id = value; }
        }
        /// <summary>
        /// Nested c_hero written as a length-prefixed sub-message under field 8.
        /// </summary>
        private c_hero _attrib_info;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"attrib_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public c_hero attrib_info
        {
            get { return _attrib_info; }
            set { _attrib_info = value; }
        }
        /// <summary>
        /// Optional with default 0: a battle_id of 0 is never written, and a missing field reads as
        /// 0, so 0 and absent cannot be told apart. A value of 7 goes out as bytes 48 07.
        /// </summary>
        private int _battle_id = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        /// <summary>
        /// Required, so a skin of 0 is still written, unlike battle_id just above.
        /// </summary>
        private int _skin;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"skin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skin
        {
            get { return _skin; }
            set { _skin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

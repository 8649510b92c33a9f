/*
 * Groups debug records under a turn and a rand_index. It holds three lists of records: per player
 * (c_debug_pvp_player_lingh), per buff (c_debug_pvp_buff) and per order (c_debug_pvp_order).
 * c_battle_info.debugs holds a list of these, so each entry is a nested message inside that
 * snapshot. Empty lists write nothing, while turn and rand_index are required and always written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_pvp_debug")]
    public class s2c_pvp_debug : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_debug() {}
        /// <summary>
        /// turn is required; turn 5 encodes as bytes 08 05.
        /// </summary>
        private int _turn;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"turn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int turn
        {
            get { return _turn; }
            set { _turn = value; }
        }
        /// <summary>
        /// rand_index sits beside c_battle_info.random_index under a different name; nothing here
        /// links the two.
        /// </summary>
        private int _rand_index;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"rand_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rand_index
        {
            get { return _rand_index; }
            set { _rand_index = value; }
        }
        /// <summary>
        /// Each record in the three lists is a length-prefixed sub-message under field 3, 4 or 5
        /// respectively, and list order is kept on the wire.
        /// </summary>
        private global::System.Collections.Generic.List<c_debug_pvp_player_lingh> _linghs = new global::System.Collections.Generic.List<c_debug_pvp_player_lingh>();
        [global::ProtoBuf.ProtoMember(3, Name = @"linghs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_debug_pvp_player_lingh> linghs
        {
            get { return _linghs; }
            set { _linghs = value; }
        }
        private global::System.Collections.Generic.List<c_debug_pvp_buff> _buffs = new global::System.Collections.Generic.List<c_debug_pvp_buff>();
        [global::ProtoBuf.ProtoMember(4, Name = @"buffs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_debug_pvp_buff> buffs
        {
            get { return _buffs; }
            set { _buffs = value; }
        }
        private global::System.Collections.Generic.List<c_debug_pvp_order> _orders = new global::System.Collections.Generic.List<c_debug_pvp_order>();
        [global::ProtoBuf.ProtoMember(5, Name = @"orders", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_debug_pvp_order> orders
        {
            get { return _orders; }
            set { _orders = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

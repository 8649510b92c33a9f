/*
 * One buff record inside s2c_pvp_debug.buffs, made of a battle_id, a basic_effect_type and a turns
 * count, all required ints.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_debug_pvp_buff")]
    public class c_debug_pvp_buff : global::ProtoBuf.IExtensible
    {
        public c_debug_pvp_buff() {}
        /// <summary>
        /// Same name and int type as battle_id in c_debug_pvp_order and c_battle_actor_info. Here
        /// it is required, so 0 is still written.
        /// </summary>
        private int _battle_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        private int _basic_effect_type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"basic_effect_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int basic_effect_type
        {
            get { return _basic_effect_type; }
            set { _basic_effect_type = value; }
        }
        /// <summary>
        /// turns is required and written as a varint; a value of 3 encodes as bytes 18 03 under
        /// field 3.
        /// </summary>
        private int _turns;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"turns", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int turns
        {
            get { return _turns; }
            set { _turns = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

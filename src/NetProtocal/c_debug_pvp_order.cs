/*
 * One order record inside s2c_pvp_debug.orders, holding a battle_id plus three 64-bit values,
 * speed, alrea_dis and hp, all required.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_debug_pvp_order")]
    public class c_debug_pvp_order : global::ProtoBuf.IExtensible
    {
        public c_debug_pvp_order() {}
        private int _battle_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        /// <summary>
        /// speed is a long here but an int in c_battle_info, so values copied from there widen
        /// without loss, while copying back needs a cast.
        /// </summary>
        private long _speed;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long speed
        {
            get { return _speed; }
            set { _speed = value; }
        }
        /// <summary>
        /// alrea_dis and hp are required longs. Because the format is TwosComplement, a negative
        /// value such as -1 takes ten bytes rather than one.
        /// </summary>
        private long _alrea_dis;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"alrea_dis", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long alrea_dis
        {
            get { return _alrea_dis; }
            set { _alrea_dis = value; }
        }
        private long _hp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

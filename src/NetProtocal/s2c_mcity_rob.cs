/*
 * Declares a protobuf-net reply with an e_code at tag 1, a repeated list of c_hero at tag 2, and
 * optional player id, goods id, goods_num and result at tags 3 to 6; result defaults to 1 and the
 * others to 0.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_rob")]
    public class s2c_mcity_rob : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_rob() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Each c_hero is written as a separate tag 2 nested message, and an empty list adds no
        /// bytes.
        /// </summary>
        private List<c_hero> _hero_list = new List<c_hero>();
        [global::ProtoBuf.ProtoMember(2, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_hero> hero_list
        {
            get { return _hero_list; }
            set { _hero_list = value; }
        }
        private long _obj_player_id;
        /// <summary>
        /// Optional members equal to their DefaultValue are skipped, so a player id, goods id or
        /// goods_num of 0 is absent on the wire and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"obj_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long obj_player_id
        {
            get { return _obj_player_id; }
            set { _obj_player_id = value; }
        }
        private int _goods_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private int _goods_num;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }
        /// <summary>
        /// Result defaults to 1 rather than 0, so 1 is omitted and 0 is written; the initializer
        /// and DefaultValue must stay equal, or a skipped 1 would read back as the initializer.
        /// </summary>
        private int _result = (int)1;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((int)1)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

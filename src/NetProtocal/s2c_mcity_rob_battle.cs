/*
 * Declares a protobuf-net reply with an e_code at tag 1, optional goods id and goods_num at tags 2
 * and 3 defaulting to 0, and an optional result at tag 4 defaulting to 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_rob_battle")]
    public class s2c_mcity_rob_battle : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_rob_battle() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private int _goods_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private int _goods_num;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"goods_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }
        /// <summary>
        /// The result member sits at tag 4 here, at tag 3 in c2s_mcity_rob_battle and at tag 6 in
        /// s2c_mcity_rob, so its tag cannot be inferred from the other messages.
        /// </summary>
        private int _result = (int)1;
        /// <summary>
        /// A reply with code ok, both goods fields 0 and result 1 serializes to zero bytes; a
        /// result of 2 adds only key 0x20 and value 0x02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

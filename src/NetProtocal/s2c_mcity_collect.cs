/*
 * Declares a protobuf-net reply made of an e_code at tag 1, defaulting to ok, and a repeated list
 * of c_reward_goods at tag 2, with an extension store for unrecognised fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_collect")]
    public class s2c_mcity_collect : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_collect() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private List<c_reward_goods> _bag_goods_list = new List<c_reward_goods>();
        /// <summary>
        /// The list starts empty rather than null, so a freshly built message can be iterated at
        /// once; each element is written as its own nested tag 2 message, and none are written when
        /// it is empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"bag_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_reward_goods> bag_goods_list
        {
            get { return _bag_goods_list; }
            set { _bag_goods_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

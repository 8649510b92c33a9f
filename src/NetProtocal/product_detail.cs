/*
 * Describes one granted entry as a kind, a config id and an amount, which protobuf-net encodes
 * under tags 1 to 3; p_product_info holds a list of these.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One thing a product gives: its kind, config id and amount.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"product_detail")]
    public class product_detail : global::ProtoBuf.IExtensible
    {
        public product_detail() {}

        /// <summary>
        /// The default kind is e_detail_type.goods, so a goods entry omits tag 1, and an entry
        /// received without a type reads as goods.
        /// </summary>
        private e_detail_type _type = NetProtocal.e_detail_type.goods;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_detail_type.goods)]
        public e_detail_type type
        {
            get { return _type; }
            set { _type = value; }
        }
        private int _id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _num;
        /// <summary>
        /// An amount of 0 is not written and reads back as 0, so a reader sees 0 for both a zero
        /// amount and a missing one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Pairs a restriction kind with a threshold number for protobuf-net; p_product_info carries a list
 * of these.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// A level the player must reach to buy a product.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_product_limit")]
    public class p_product_limit : global::ProtoBuf.IExtensible
    {
        public p_product_limit() {}

        /// <summary>
        /// The default is e_limit.lv, so a limit of that kind omits tag 1, and an entry with no
        /// type reads back as lv.
        /// </summary>
        private e_limit _limit_type = NetProtocal.e_limit.lv;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"limit_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_limit.lv)]
        public e_limit limit_type
        {
            get { return _limit_type; }
            set { _limit_type = value; }
        }
        private int _num;
        /// <summary>
        /// A threshold of 0 is omitted on the wire and reads back as 0; no comparison against the
        /// player is made in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

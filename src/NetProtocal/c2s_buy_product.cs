/*
 * Asks to buy a quantity of one product from a shop chosen by key, as four varint fields of a
 * protobuf-net message. version has the same name and type as the version field that
 * c2s_get_products sends.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to buy a product. key is the shop: 1 the main shop, 2 the trial shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_buy_product")]
    public class c2s_buy_product : global::ProtoBuf.IExtensible
    {
        public c2s_buy_product() {}

        private int _product_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"product_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }
        /// <summary>
        /// num is the quantity. 0 equals the DefaultValue and is not written, so the receiver sees
        /// 0 for both an explicit 0 and a missing field.
        /// </summary>
        private int _num;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        /// <summary>
        /// Selects the shop: 1 for the main shop and 2 for the trial shop. The default of 0 matches
        /// neither.
        /// </summary>
        private int _key;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// TwosComplement keeps a negative version valid, but each negative value is written as ten
        /// bytes.
        /// </summary>
        private int _version;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

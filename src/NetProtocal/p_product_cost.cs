/*
 * Describes one cost as a currency kind and two int amounts, which protobuf-net encodes as varints
 * under tags 1 to 3. Each field equal to its default is left out of the message, so an absent
 * price and a price of 0 read the same.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Price of a product in one currency; show_price differs from price while it is discounted.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_product_cost")]
    public class p_product_cost : global::ProtoBuf.IExtensible
    {
        public p_product_cost() {}

        /// <summary>
        /// The default is lingshi1, so a cost in lingshi1 never sends tag 1, and a missing
        /// cost_type also reads as lingshi1.
        /// </summary>
        private e_cost_type _cost_type = NetProtocal.e_cost_type.lingshi1;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cost_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_cost_type.lingshi1)]
        public e_cost_type cost_type
        {
            get { return _cost_type; }
            set { _cost_type = value; }
        }
        private int _price;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int price
        {
            get { return _price; }
            set { _price = value; }
        }
        private int _show_price;
        /// <summary>
        /// Nothing here ties show_price to price; the reader decides which one to display.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"show_price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int show_price
        {
            get { return _show_price; }
            set { _show_price = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Bundles one shop product for protobuf-net: scalar and string fields under tags 1 to 6 and 9 to
 * 11, two repeated lists (detail and limit) and two nested messages (cost and num_limit). Scalars
 * fall back to 0 and strings to empty when absent. The lists start empty, and the nested messages
 * stay null unless the sender includes them. A reader walks detail for what is granted, cost for
 * the price, and limit plus num_limit for restrictions.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One shop product: where it is listed, what it gives, what it costs, and its limits.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_product_info")]
    public class p_product_info : global::ProtoBuf.IExtensible
    {
        public p_product_info() {}

        /// <summary>
        /// product_id and shop_id are plain ints, and nothing here checks that they refer to
        /// anything; 0 is both the default and an unsent value.
        /// </summary>
        private int _product_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"product_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int product_id
        {
            get { return _product_id; }
            set { _product_id = value; }
        }
        private int _shop_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"shop_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int shop_id
        {
            get { return _shop_id; }
            set { _shop_id = value; }
        }
        /// <summary>
        /// Tab of the shop the product is listed under.
        /// </summary>
        private int _page;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int page
        {
            get { return _page; }
            set { _page = value; }
        }
        /// <summary>
        /// Order within its tab, ascending.
        /// </summary>
        private int _rank;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        /// <summary>
        /// name and description both start as empty strings, so display code gets text rather than
        /// null when the server leaves them out.
        /// </summary>
        private string _name = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _description = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"description", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }
        private List<product_detail> _detail = new List<product_detail>();
        /// <summary>
        /// A repeated field with no DefaultValue. It starts as an empty list, and an empty list
        /// writes nothing. protobuf-net adds the entries it reads to the list already in place, so
        /// deserializing into a reused instance appends rather than replaces.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, Name=@"detail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<product_detail> detail
        {
            get { return _detail; }
            set { _detail = value; }
        }
        private p_product_cost _cost;
        /// <summary>
        /// A nested message that defaults to null. When the sender omits it the property stays
        /// null, so code reading cost.price has to check for null first.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_product_cost cost
        {
            get { return _cost; }
            set { _cost = value; }
        }
        /// <summary>
        /// Quality of the icon frame; -1 shows no frame.
        /// </summary>
        private int _quality;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int quality
        {
            get { return _quality; }
            set { _quality = value; }
        }
        /// <summary>
        /// Item icon name; empty means the icon of the first detail entry is used.
        /// </summary>
        private string _icon_path = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"icon_path", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string icon_path
        {
            get { return _icon_path; }
            set { _icon_path = value; }
        }
        /// <summary>
        /// End of sale as server time; 0 means no end.
        /// </summary>
        private int _end_time;
        /// <summary>
        /// Encoded as a varint, so larger values cost more bytes: 300,000,000 is above 2^28 and
        /// takes five.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private List<p_product_limit> _limit = new List<p_product_limit>();
        /// <summary>
        /// Each entry is one p_product_limit, and the list follows the same rules as detail, so an
        /// absent list and an empty list look the same to the reader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, Name=@"limit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_product_limit> limit
        {
            get { return _limit; }
            set { _limit = value; }
        }
        private limit_num _num_limit;
        /// <summary>
        /// Null unless sent, like cost; it is a nested message separate from the limit list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"num_limit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public limit_num num_limit
        {
            get { return _num_limit; }
            set { _num_limit = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Keeps unknown tags, so fields this class does not declare survive a read and rewrite by
        /// this client.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

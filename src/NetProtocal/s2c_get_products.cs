/*
 * Describes a server reply holding an int version under tag 1 and a list of p_product_info entries
 * under tag 2, serialized by protobuf-net from the attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The shop list and its version. An empty list means the cached one is current.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_products")]
    public class s2c_get_products : global::ProtoBuf.IExtensible
    {
        public s2c_get_products() {}

        private int _version;
        /// <summary>
        /// A version of 0 matches the default and is not written, so a reply without tag 1 reads as
        /// version 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }
        private List<p_product_info> _products = new List<p_product_info>();
        /// <summary>
        /// Each product is its own length-delimited entry; an empty list puts no tag 2 on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"products", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_product_info> products
        {
            get { return _products; }
            set { _products = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Purchase reply with two varint fields, code at tag 1 and key at tag 2. Each is skipped on
 * serialize when it equals its default.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the purchase; key names the shop as in the request.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_buy_product")]
    public class s2c_buy_product : global::ProtoBuf.IExtensible
    {
        public s2c_buy_product() {}

        /// <summary>
        /// Ok is the default, so a successful reply may carry only the key.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Zero is the default and is not written, so a key of 0 and a missing key both read as 0.
        /// A negative key would encode as a ten-byte varint.
        /// </summary>
        private int _key;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

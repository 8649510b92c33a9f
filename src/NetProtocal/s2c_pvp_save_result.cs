/*
 * Answers a request to save the battle for checking, as a protobuf-net message holding one int
 * result.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to saving the battle for checking; 1 means saved.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_save_result")]
    public class s2c_pvp_save_result : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_save_result() {}

        /// <summary>
        /// A result of 0, the default, is not written, so an empty message reads as 0 rather than
        /// 1; this class gives no meaning to other values.
        /// </summary>
        private int _result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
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

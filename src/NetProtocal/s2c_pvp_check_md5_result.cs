/*
 * Returns the server's verdict on the battle data check as a protobuf-net message with one string
 * field.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Result of the battle data check; empty means the data matched.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_check_md5_result")]
    public class s2c_pvp_check_md5_result : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_check_md5_result() {}

        /// <summary>
        /// Starts as string.Empty to match DefaultValue(""); an empty result is not written, so a
        /// reader that gets no field 1 ends up with an empty string, not null.
        /// </summary>
        private string _result = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

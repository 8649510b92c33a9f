/*
 * Returns the result code of a match request as a protobuf-net message with only one field.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the match request.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_realtime_pvp_match")]
    public class s2c_realtime_pvp_match : global::ProtoBuf.IExtensible
    {
        public s2c_realtime_pvp_match() {}

        /// <summary>
        /// Like the other reply codes, it starts at e_code.ok to agree with DefaultValue, so an ok
        /// reply is an empty payload and a missing field decodes as ok.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

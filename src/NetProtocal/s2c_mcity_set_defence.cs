/*
 * Declares a protobuf-net reply carrying an e_code at tag 1, defaulting to ok, and an optional
 * nested p_mcity_defence at tag 2.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_set_defence")]
    public class s2c_mcity_set_defence : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_set_defence() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Starts null and its DefaultValue is null, so a reply without defence_info writes only
        /// the code, or nothing when the code is ok; a reader that finds no tag 2 keeps null, so
        /// check for null before use.
        /// </summary>
        private p_mcity_defence _defence_info = default(p_mcity_defence);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"defence_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_mcity_defence defence_info
        {
            get { return _defence_info; }
            set { _defence_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

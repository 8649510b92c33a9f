/*
 * Declares a protobuf-net reply carrying an e_code at tag 1 that defaults to ok and an optional
 * int32 avatar id at tag 2 that defaults to 0; its layout equals that of s2c_mcity_buy_avatar.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_avatar")]
    public class s2c_mcity_avatar : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_avatar() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        /// <summary>
        /// When the code is ok and the avatar id is 0, nothing is written and the message
        /// serializes to zero bytes, which a reader decodes back to those same defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private int _avatar_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"avatar_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int avatar_id
        {
            get { return _avatar_id; }
            set { _avatar_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

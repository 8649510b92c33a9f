/*
 * Declares a protobuf-net reply with an e_code at tag 1 defaulting to ok and an optional int32
 * avatar id at tag 2 defaulting to 0, laid out the same as s2c_mcity_avatar.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_buy_avatar")]
    public class s2c_mcity_buy_avatar : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_buy_avatar() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private int _avatar_id;
        /// <summary>
        /// Unlike c2s_mcity_buy_avatar, where the id is required, here an id of 0 is dropped on
        /// write and on read looks the same as an id that was never set.
        /// </summary>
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

/*
 * Sends a token and a nickname as two strings under tags 1 and 2, which protobuf-net writes as
 * UTF-8 length-delimited fields.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to create the role with the chosen nickname.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_register")]
    public class c2s_register : global::ProtoBuf.IExtensible
    {
        public c2s_register() {}

        /// <summary>
        /// Both strings start as string.Empty, which equals the DefaultValue, so a token or
        /// nickname left empty is not written and the server reads an absent field. The class does
        /// no length or content check on either.
        /// </summary>
        private string _token = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        private string _nickname = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

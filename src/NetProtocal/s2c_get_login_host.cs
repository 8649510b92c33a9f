/*
 * Describes a server reply with a result code, a host string, a port and a sign string under tags
 * 1 to 4, serialized by protobuf-net from the attributes. Each field is optional and uses its
 * starting value as default, so a reply carrying only a failing code still reads back with empty
 * strings and port 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply with the game server's address and the signature used to verify later commands.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_login_host")]
    public class s2c_get_login_host : global::ProtoBuf.IExtensible
    {
        public s2c_get_login_host() {}

        private e_code _code = NetProtocal.e_code.ok;
        /// <summary>
        /// e_code.ok is both the starting value and the default, so an ok code is not written and a
        /// reply without tag 1 reads as ok.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _ip = string.Empty;
        /// <summary>
        /// ip and sign start as empty strings rather than null, so a reader gets an empty string
        /// when the server leaves them out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string ip
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private int _port;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"port", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int port
        {
            get { return _port; }
            set { _port = value; }
        }
        private string _sign = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string sign
        {
            get { return _sign; }
            set { _sign = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

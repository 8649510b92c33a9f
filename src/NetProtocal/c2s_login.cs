/*
 * Sends the login to the game server as a protobuf-net message of five fields: the platform token,
 * a platform id, and channel, device and client strings. Each string starts empty and is written
 * only when it differs from its empty DefaultValue. The server therefore sees an empty string for
 * any detail the client left unset.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Login request to the game server, carrying the platform token and the device and channel
    /// details saved at sign-in.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_login")]
    public class c2s_login : global::ProtoBuf.IExtensible
    {
        public c2s_login() {}

        /// <summary>
        /// Empty by default, so a login without a token still serializes; the field is then simply
        /// absent.
        /// </summary>
        private string _token = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string token
        {
            get { return _token; }
            set { _token = value; }
        }
        /// <summary>
        /// The only numeric field, written as a varint; 0 is not written.
        /// </summary>
        private int _platformID;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"platformID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int platformID
        {
            get { return _platformID; }
            set { _platformID = value; }
        }
        private string _channelID = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"channelID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string channelID
        {
            get { return _channelID; }
            set { _channelID = value; }
        }
        /// <summary>
        /// Sent as given, as UTF-8 length-prefixed bytes like the other strings.
        /// </summary>
        private string _deviceIMEI = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"deviceIMEI", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string deviceIMEI
        {
            get { return _deviceIMEI; }
            set { _deviceIMEI = value; }
        }
        /// <summary>
        /// Empty unless set. As with channelID, the receiver cannot tell an empty value from one
        /// never sent.
        /// </summary>
        private string _client = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"client", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string client
        {
            get { return _client; }
            set { _client = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

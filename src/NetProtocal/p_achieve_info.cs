/*
 * Reports one achievement's id, its content value and its claim state as three ints under tags 1
 * to 3, decoded by protobuf-net. Unknown tags land in the extension object.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Progress of one achievement. state is 1 not reached, 2 reached but not claimed, 3 claimed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_achieve_info")]
    public class p_achieve_info : global::ProtoBuf.IExtensible
    {
        public p_achieve_info() {}

        private int _achieveID;
        /// <summary>
        /// An achieveID of 0 is omitted on the wire, so a zero id and a missing id decode alike.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achieveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int achieveID
        {
            get { return _achieveID; }
            set { _achieveID = value; }
        }
        private int _content;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int content
        {
            get { return _content; }
            set { _content = value; }
        }
        private int _state;
        /// <summary>
        /// State 0 is the DefaultValue and is never written, so a message missing tag 3 decodes to
        /// 0, which is none of the three documented states.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

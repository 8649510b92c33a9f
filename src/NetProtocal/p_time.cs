/*
 * Two int times under tags 1 and 2, each omitted when 0 and read back as 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// A period as server times: when it opens and when it ends.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_time")]
    public class p_time : global::ProtoBuf.IExtensible
    {
        public p_time() {}

        private int _open_time;
        /// <summary>
        /// No ordering is enforced between open_time and end_time. A reader comparing them with the
        /// current time has to handle either one being 0 because it was not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"open_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int open_time
        {
            get { return _open_time; }
            set { _open_time = value; }
        }
        private int _end_time;
        /// <summary>
        /// As a varint, any value of 2^28 or more takes five bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

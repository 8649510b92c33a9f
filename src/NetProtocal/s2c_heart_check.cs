/*
 * Describes a server reply holding a single 64-bit value, serialized by protobuf-net from its
 * attributes.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Heartbeat reply carrying the server clock, used to keep the local server time in step.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_heart_check")]
    public class s2c_heart_check : global::ProtoBuf.IExtensible
    {
        public s2c_heart_check() {}

        private long _long_time;
        /// <summary>
        /// long_time is a long sent as a varint under tag 1; 0 is the default and is not written,
        /// so an empty message reads back as long_time 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"long_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long long_time
        {
            get { return _long_time; }
            set { _long_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

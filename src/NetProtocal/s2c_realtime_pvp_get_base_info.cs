/*
 * Sends the base info of both sides of a match as two optional p_realtime_pvp_rank values in one
 * protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Base info of both sides of a match.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_realtime_pvp_get_base_info")]
    public class s2c_realtime_pvp_get_base_info : global::ProtoBuf.IExtensible
    {
        public s2c_realtime_pvp_get_base_info() {}

        /// <summary>
        /// Fields 1 and 2 share one type; nothing here ties either to a particular side.
        /// </summary>
        private p_realtime_pvp_rank _info1;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_realtime_pvp_rank info1
        {
            get { return _info1; }
            set { _info1 = value; }
        }
        /// <summary>
        /// Each is written as a nested message only when not null, and stays null when absent, so a
        /// reader should check both before use.
        /// </summary>
        private p_realtime_pvp_rank _info2;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_realtime_pvp_rank info2
        {
            get { return _info2; }
            set { _info2 = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

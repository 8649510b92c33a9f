/*
 * Sends the score match formation as one nested p_formation message under tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to save the score match formation.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_realtime_pvp_camp")]
    public class c2s_realtime_pvp_camp : global::ProtoBuf.IExtensible
    {
        public c2s_realtime_pvp_camp() {}

        private p_formation _formation;
        /// <summary>
        /// With DefaultValue null, an unset formation is not written at all, so the server receives
        /// an empty body. When it is set, protobuf-net serializes the whole p_formation as a
        /// length-delimited sub-message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_formation formation
        {
            get { return _formation; }
            set { _formation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Reports this client's loading progress as one int under tag 1. The class does no range checking,
 * so any int is sent as given.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Loading progress of this client.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_loading_progress")]
    public class c2s_pvp_loading_progress : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_loading_progress() {}

        private int _progress;
        /// <summary>
        /// A progress of 0 matches the DefaultValue and is not written, so a report at 0 arrives as
        /// an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

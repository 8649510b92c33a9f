/*
 * Sends a list of p_pve_object_state entries under tag 1, each serialized by protobuf-net as a
 * nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request to save the objects on the story map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_upload_pve_object_state")]
    public class c2s_upload_pve_object_state : global::ProtoBuf.IExtensible
    {
        public c2s_upload_pve_object_state() {}

        /// <summary>
        /// Never null after construction. An empty list writes nothing, so an upload with no
        /// objects is an empty body rather than an explicit empty list.
        /// </summary>
        private List<p_pve_object_state> _list = new List<p_pve_object_state>();
        [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_pve_object_state> list
        {
            get { return _list; }
            set { _list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

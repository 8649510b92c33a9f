/*
 * Saved map state: a repeated object-state list at tag 1 and the player's position at tag 2. The
 * list is written as length-delimited entries and pos as a varint.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Saved state of the story map: the player's node and the objects on it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_download_pve_state")]
    public class s2c_download_pve_state : global::ProtoBuf.IExtensible
    {
        public s2c_download_pve_state() {}

        /// <summary>
        /// Empty, not null, on a new instance. Decoded entries are appended in the order they
        /// arrive.
        /// </summary>
        private List<p_pve_object_state> _list = new List<p_pve_object_state>();
        [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_pve_object_state> list
        {
            get { return _list; }
            set { _list = value; }
        }
        /// <summary>
        /// Zero is the default and is left out, so position 0 and a missing position decode alike.
        /// </summary>
        private int _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

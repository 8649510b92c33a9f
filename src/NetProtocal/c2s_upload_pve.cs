/*
 * Sends the ids of fired triggers as repeated ints under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request to save the triggers that have fired.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_upload_pve")]
    public class c2s_upload_pve : global::ProtoBuf.IExtensible
    {
        public c2s_upload_pve() {}

        /// <summary>
        /// Starts empty. Each id becomes its own unpacked varint entry in list order, and the list
        /// is sent as given, with duplicates included and no sorting.
        /// </summary>
        private List<int> _trigger_ids = new List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"trigger_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> trigger_ids
        {
            get { return _trigger_ids; }
            set { _trigger_ids = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

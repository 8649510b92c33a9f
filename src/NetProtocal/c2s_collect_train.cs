/*
 * Lists the training slots whose experience should be collected, as repeated varint field 1 of a
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request to collect the experience of the given slots.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_collect_train")]
    public class c2s_collect_train : global::ProtoBuf.IExtensible
    {
        public c2s_collect_train() {}

        /// <summary>
        /// Created empty so callers can add slots straight away. Each slot is written as its own
        /// field 1 entry, so an empty list sends an empty message and duplicates are sent as they
        /// are.
        /// </summary>
        private List<int> _collect_list = new List<int>();
        [global::ProtoBuf.ProtoMember(1, Name=@"collect_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> collect_list
        {
            get { return _collect_list; }
            set { _collect_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes a server reply that carries a list of p_choose_get_history records, which protobuf-net
 * reads and writes by way of the ProtoContract and ProtoMember attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// The picks made so far.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_choose_get_history")]
    public class s2c_get_choose_get_history : global::ProtoBuf.IExtensible
    {
        public s2c_get_choose_get_history() {}

        private List<p_choose_get_history> _history = new List<p_choose_get_history>();
        /// <summary>
        /// Tag 1 repeats without packing, so each record is its own length-delimited entry; an
        /// empty list writes no bytes at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"history", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_choose_get_history> history
        {
            get { return _history; }
            set { _history = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

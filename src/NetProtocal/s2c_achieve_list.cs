/*
 * Wraps a single repeated field of p_achieve_info entries under protobuf-net tag 1. An empty list
 * writes no bytes, so an empty message means an empty list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Progress of every achievement.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_achieve_list")]
    public class s2c_achieve_list : global::ProtoBuf.IExtensible
    {
        public s2c_achieve_list() {}

        private List<p_achieve_info> _achieve_list = new List<p_achieve_info>();
        /// <summary>
        /// Starts as an empty list, and protobuf-net appends the entries it reads to whatever list
        /// is present, so reusing an instance accumulates old entries.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"achieve_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_achieve_info> achieve_list
        {
            get { return _achieve_list; }
            set { _achieve_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

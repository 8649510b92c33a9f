/*
 * Pushes the achievements whose progress changed, as repeated p_achieve_info entries under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Achievements whose progress changed; each replaces the entry with the same id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_achieve")]
    public class s2c_update_achieve : global::ProtoBuf.IExtensible
    {
        public s2c_update_achieve() {}

        /// <summary>
        /// The list holds only the changed entries, in wire order. It starts empty, so a message
        /// with no entries gives an empty list rather than null.
        /// </summary>
        private List<p_achieve_info> _achieve = new List<p_achieve_info>();
        [global::ProtoBuf.ProtoMember(1, Name=@"achieve", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_achieve_info> achieve
        {
            get { return _achieve; }
            set { _achieve = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

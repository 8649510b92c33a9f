/*
 * Pushes the partners that were added or changed, each a p_partner under repeated tag 1 of a
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Partners that were added or changed; each replaces the entry with the same id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_partner_notice")]
    public class s2c_update_partner_notice : global::ProtoBuf.IExtensible
    {
        public s2c_update_partner_notice() {}

        /// <summary>
        /// Both new and changed partners arrive here in wire order. The list starts empty, so a
        /// message with no entries decodes to an empty list, never null.
        /// </summary>
        private List<p_partner> _partner_list = new List<p_partner>();
        [global::ProtoBuf.ProtoMember(1, Name=@"partner_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_partner> partner_list
        {
            get { return _partner_list; }
            set { _partner_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

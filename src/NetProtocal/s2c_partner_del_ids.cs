/*
 * Describes a server notice carrying a list of long ids, serialized by protobuf-net from its
 * attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Unique ids of partners that were removed, for example used up as material.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_partner_del_ids")]
    public class s2c_partner_del_ids : global::ProtoBuf.IExtensible
    {
        public s2c_partner_del_ids() {}

        private List<long> _ids = new List<long>();
        /// <summary>
        /// Tag 1 repeats unpacked, so each id gets its own header and varint; two ids cost two such
        /// pairs, and an empty list sends nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> ids
        {
            get { return _ids; }
            set { _ids = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

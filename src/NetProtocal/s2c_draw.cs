/*
 * Draw reply that carries a result code and a list of 64-bit partner ids. Each id goes out as its
 * own varint tag 2 entry, so the list length is the number of ids sent.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the draw, with the unique ids of the partners drawn.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_draw")]
    public class s2c_draw : global::ProtoBuf.IExtensible
    {
        public s2c_draw() {}

        /// <summary>
        /// Ok is not written, and a missing tag 1 means ok.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Starts empty, so a reply with no ids leaves it empty rather than null. Ids are kept in
        /// received order, duplicates included.
        /// </summary>
        private List<long> _partner_unique_id_list = new List<long>();
        [global::ProtoBuf.ProtoMember(2, Name=@"partner_unique_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> partner_unique_id_list
        {
            get { return _partner_unique_id_list; }
            set { _partner_unique_id_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Server reply to an arena shop refresh. It carries a result code and the new goods, each pos_info
 * as one element of repeated field 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the refresh, with the new goods.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_refresh_arena_shop")]
    public class s2c_refresh_arena_shop : global::ProtoBuf.IExtensible
    {
        public s2c_refresh_arena_shop() {}

        /// <summary>
        /// Matches DefaultValue, so a reply without a code reads as ok. When the list is empty,
        /// this code is the only way to tell a failed refresh from a success.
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
        /// An empty list is created up front, so a reply without goods still gives a usable empty
        /// list instead of null.
        /// </summary>
        private List<pos_info> _info = new List<pos_info>();
        [global::ProtoBuf.ProtoMember(2, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<pos_info> info
        {
            get { return _info; }
            set { _info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

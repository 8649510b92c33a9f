/*
 * Arena shop reply whose only field is a repeated list of pos_info records at tag 1, each one a
 * nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Goods of the arena shop.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_arena_shop")]
    public class s2c_get_arena_shop : global::ProtoBuf.IExtensible
    {
        public s2c_get_arena_shop() {}

        /// <summary>
        /// Begins empty and receives decoded records in wire order. An empty shop payload leaves it
        /// empty rather than null.
        /// </summary>
        private List<pos_info> _info = new List<pos_info>();
        [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

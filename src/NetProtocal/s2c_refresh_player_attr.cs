/*
 * Lists the player attributes that changed, as repeated p_player_attr entries under tag 1 of one
 * protobuf-net message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Changed player attributes, each a key with its value as text.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_refresh_player_attr")]
    public class s2c_refresh_player_attr : global::ProtoBuf.IExtensible
    {
        public s2c_refresh_player_attr() {}

        /// <summary>
        /// Only the changed attributes arrive, not the full set. An empty message decodes to an
        /// empty list, never null, because of this initializer.
        /// </summary>
        private List<p_player_attr> _attrs = new List<p_player_attr>();
        [global::ProtoBuf.ProtoMember(1, Name=@"attrs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_player_attr> attrs
        {
            get { return _attrs; }
            set { _attrs = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes a server reply carrying a list of p_pet entries, serialized by protobuf-net from its
 * attributes.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// All soul pets of the player.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_pet_list")]
    public class s2c_get_pet_list : global::ProtoBuf.IExtensible
    {
        public s2c_get_pet_list() {}

        private List<p_pet> _pet_list = new List<p_pet>();
        /// <summary>
        /// Each pet is its own length-delimited entry under tag 1; merging into an existing reply
        /// appends to this list rather than clearing it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name=@"pet_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_pet> pet_list
        {
            get { return _pet_list; }
            set { _pet_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

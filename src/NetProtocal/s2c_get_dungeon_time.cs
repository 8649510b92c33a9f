/*
 * Describes a server reply holding a single nested p_time message, serialized by protobuf-net from
 * its attributes.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Opening times of the dungeon type that was asked for.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_dungeon_time")]
    public class s2c_get_dungeon_time : global::ProtoBuf.IExtensible
    {
        public s2c_get_dungeon_time() {}

        private p_time _time;
        /// <summary>
        /// The p_time field starts as null and has a null default, so a reply without tag 1 leaves
        /// time null, and a reader must check it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_time time
        {
            get { return _time; }
            set { _time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

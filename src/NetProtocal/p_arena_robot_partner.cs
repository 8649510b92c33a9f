/*
 * Holds one robot id as a protobuf-net message. A robot_id of 0 is left out when written and reads
 * back as 0. Unknown fields from the sender are kept in the extension object, so they survive a
 * read and rewrite.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One partner of an arena robot, by robot config id.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_arena_robot_partner")]
    public class p_arena_robot_partner : global::ProtoBuf.IExtensible
    {
        public p_arena_robot_partner() {}

        private int _robot_id;
        /// <summary>
        /// Tag 1 is the field's identity on the wire, so renumbering it breaks exchange with the
        /// other side.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"robot_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int robot_id
        {
            get { return _robot_id; }
            set { _robot_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

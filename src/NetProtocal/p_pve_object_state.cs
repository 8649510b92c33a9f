/*
 * Carries four int fields for one map object under protobuf-net tags 1 to 4, each a varint that is
 * left out when 0. Because 0 is also the default, a message that omits a field cannot be told from
 * one that sends 0. This matters for create_or_destroy, where 0 carries meaning.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One object on the story map: its node, facing, and whether it is there (1) or removed (0).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_pve_object_state")]
    public class p_pve_object_state : global::ProtoBuf.IExtensible
    {
        public p_pve_object_state() {}

        private int _id;
        /// <summary>
        /// The object is keyed by id, and no uniqueness is enforced here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        private int _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private int _dir;
        /// <summary>
        /// The direction is a raw int with no range check in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int dir
        {
            get { return _dir; }
            set { _dir = value; }
        }
        private int _create_or_destroy;
        /// <summary>
        /// Read as a flag, but the int allows any value, and nothing here limits it to 0 and 1; a 0
        /// is never written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"create_or_destroy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int create_or_destroy
        {
            get { return _create_or_destroy; }
            set { _create_or_destroy = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Picks one stage of one dungeon type to fight. type_id names the dungeon type in field 1 and pos
 * names the stage in field 2 of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to fight one stage of a dungeon type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_challenge")]
    public class c2s_challenge : global::ProtoBuf.IExtensible
    {
        public c2s_challenge() {}

        /// <summary>
        /// Uses the same field number 1 and varint format as the type_id of the other dungeon
        /// requests.
        /// </summary>
        private int _type_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }
        /// <summary>
        /// With both fields at 0 the message serializes to nothing, since each equals its
        /// DefaultValue.
        /// </summary>
        private int _pos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

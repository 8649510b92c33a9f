/*
 * Pairs a dungeon type with the formation to save for it. protobuf-net writes type_id as a varint
 * under tag 1 and the formation as a nested message under tag 2.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to save the formation of one dungeon type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_save_formation")]
    public class c2s_save_formation : global::ProtoBuf.IExtensible
    {
        public c2s_save_formation() {}

        private int _type_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int type_id
        {
            get { return _type_id; }
            set { _type_id = value; }
        }
        private p_formation _formation;
        /// <summary>
        /// A null formation matches the DefaultValue and is skipped, so a request with only type_id
        /// set gives the server a type and no formation. A type_id of 0 is likewise omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_formation formation
        {
            get { return _formation; }
            set { _formation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

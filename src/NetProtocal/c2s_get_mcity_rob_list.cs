/*
 * Declares a protobuf-net message carrying a single goods id as field 1; unknown incoming fields
 * are kept in the extension object and written again when the message is serialized.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_mcity_rob_list")]
    public class c2s_get_mcity_rob_list : global::ProtoBuf.IExtensible
    {
        public c2s_get_mcity_rob_list() {}
        
        private int _goods_id;
        /// <summary>
        /// TwosComplement writes a plain varint, so a negative id costs ten bytes on the wire;
        /// IsRequired keeps 0 from being omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

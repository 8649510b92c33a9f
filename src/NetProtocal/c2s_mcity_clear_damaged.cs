/*
 * Declares a protobuf-net message carrying one required int32 build id at tag 1, laid out exactly
 * like c2s_get_mcity_build_info and c2s_mcity_collect.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_clear_damaged")]
    public class c2s_mcity_clear_damaged : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_clear_damaged() {}
        
        private int _build_id;
        /// <summary>
        /// An id of 300 encodes as key 0x08 followed by the varint bytes 0xAC 0x02, three bytes in
        /// all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int build_id
        {
            get { return _build_id; }
            set { _build_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

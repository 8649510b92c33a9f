/*
 * Declares a protobuf-net message with a single required int32 build id at tag 1 and an extension
 * slot that preserves unrecognised fields across a read and rewrite.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_collect")]
    public class c2s_mcity_collect : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_collect() {}
        
        private int _build_id;
        /// <summary>
        /// Renumbering this tag breaks compatibility with any peer that still reads the id from tag
        /// 1.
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

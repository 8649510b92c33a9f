/*
 * Declares a protobuf-net message with one int32 build id at field tag 1, plus an extension slot
 * that keeps fields the class does not know so they survive a read and a rewrite.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_mcity_build_info")]
    public class c2s_get_mcity_build_info : global::ProtoBuf.IExtensible
    {
        public c2s_get_mcity_build_info() {}
        
        private int _build_id;
        /// <summary>
        /// Because IsRequired is true, a build id of 0 is still written rather than dropped.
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

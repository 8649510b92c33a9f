/*
 * Declares a protobuf-net message carrying a single required 64-bit log id at tag 1, plus an
 * extension store for fields this class has no member for.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_revenge")]
    public class c2s_mcity_revenge : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_revenge() {}
        
        private long _log_id;
        /// <summary>
        /// As a varint, a log id of 1 takes one byte after the key, while any negative value takes
        /// ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"log_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long log_id
        {
            get { return _log_id; }
            set { _log_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Declares a protobuf-net message with no fields of its own, so it serializes to zero bytes unless
 * unknown fields were captured in the extension object on an earlier read.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_exit")]
    public class c2s_mcity_exit : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_exit() {}
        
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

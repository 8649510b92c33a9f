using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; asks for the picks made so far.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_choose_get_history")]
    public class c2s_get_choose_get_history : global::ProtoBuf.IExtensible
    {
        public c2s_get_choose_get_history() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

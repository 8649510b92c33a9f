using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Skin table message; ui_friend_main imports its static members, and it has no fields the
    /// client reads.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_config_skin_table")]
    public class p_config_skin_table : global::ProtoBuf.IExtensible
    {
        public p_config_skin_table() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

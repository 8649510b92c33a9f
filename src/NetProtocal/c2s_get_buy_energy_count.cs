using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; asks how many energy purchases were made today.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_buy_energy_count")]
    public class c2s_get_buy_energy_count : global::ProtoBuf.IExtensible
    {
        public c2s_get_buy_energy_count() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

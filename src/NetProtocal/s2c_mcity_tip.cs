using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Notice for the city screen; the client reads nothing from it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_mcity_tip")]
    public class s2c_mcity_tip : global::ProtoBuf.IExtensible
    {
        public s2c_mcity_tip() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the trump composition; the client reads nothing from it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_compose_trump")]
    public class s2c_compose_trump : global::ProtoBuf.IExtensible
    {
        public s2c_compose_trump() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

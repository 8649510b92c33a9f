using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Daily notice at 21 o'clock, when the arena ranks settle; the client drops its cached ranks.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_21_refresh")]
    public class s2c_21_refresh : global::ProtoBuf.IExtensible
    {
        public s2c_21_refresh() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Daily notice at five o'clock; the client asks again for sign-in, shop and energy data.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_five_refresh")]
    public class s2c_five_refresh : global::ProtoBuf.IExtensible
    {
        public s2c_five_refresh() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Daily notice at midnight; the client closes the panels whose data has expired.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_zero_refresh")]
    public class s2c_zero_refresh : global::ProtoBuf.IExtensible
    {
        public s2c_zero_refresh() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; sent when the draw screen opens.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_enter_draw")]
    public class c2s_enter_draw : global::ProtoBuf.IExtensible
    {
        public c2s_enter_draw() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

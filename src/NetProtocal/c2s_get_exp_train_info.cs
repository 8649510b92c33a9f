/*
 * An empty protobuf-net message asking for the training slots. It carries no fields of its own, so
 * only the extension object can add bytes to it.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; asks for the training slots.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_exp_train_info")]
    public class c2s_get_exp_train_info : global::ProtoBuf.IExtensible
    {
        public c2s_get_exp_train_info() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

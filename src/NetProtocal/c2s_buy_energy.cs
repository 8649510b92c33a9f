/*
 * An empty protobuf-net message that stands for one energy purchase. It has no fields to set, so
 * its only state is the extension object for unknown fields.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; buys one portion of energy.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_buy_energy")]
    public class c2s_buy_energy : global::ProtoBuf.IExtensible
    {
        public c2s_buy_energy() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

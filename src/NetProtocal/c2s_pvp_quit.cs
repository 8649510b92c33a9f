/*
 * Has no fields, so it serializes to an empty body. Its meaning lies in the message type alone,
 * and the extension object only keeps tags it does not declare.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request with no fields; leaves the battle.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_quit")]
    public class c2s_pvp_quit : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_quit() {}

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Sends the battle's outcome to the client by wrapping one c_pvp_result in a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Result of the battle.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_result")]
    public class s2c_pvp_result : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_result() {}

        /// <summary>
        /// Written as a nested message only when not null; if field 1 is missing, a reader leaves
        /// it null, so callers need a null check.
        /// </summary>
        private c_pvp_result _pvp_result;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pvp_result", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public c_pvp_result pvp_result
        {
            get { return _pvp_result; }
            set { _pvp_result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Gives a reconnecting client the current auto-fight flag and a full s2c_pvp_state_change, nested
 * inside one protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Current battle state, sent on reconnect.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_state_now")]
    public class s2c_pvp_state_now : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_state_now() {}

        /// <summary>
        /// As with is_auto in s2c_pvp_autofight, a zero value is left off the wire.
        /// </summary>
        private int _is_auto;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_auto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_auto
        {
            get { return _is_auto; }
            set { _is_auto = value; }
        }
        /// <summary>
        /// The nested state is written as a length-delimited field 2 only when not null; if absent
        /// it reads as null, so readers must check it before reading its fields.
        /// </summary>
        private s2c_pvp_state_change _state;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public s2c_pvp_state_change state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Message s2c_get_realtime_pvp_state with one required field, state1, whose type is the enum
 * realtime_pvp_state.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_get_realtime_pvp_state")]
    public class s2c_get_realtime_pvp_state : global::ProtoBuf.IExtensible
    {
        public s2c_get_realtime_pvp_state() {}
        /// <summary>
        /// The enum goes on the wire as a varint of its underlying number under field 1. Being
        /// required, it is written even when that number is 0.
        /// </summary>
        private realtime_pvp_state _state1;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"state1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public realtime_pvp_state state1
        {
            get { return _state1; }
            set { _state1 = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

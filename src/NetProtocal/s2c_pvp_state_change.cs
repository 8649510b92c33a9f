/*
 * Reports a change in the battle's state as a protobuf-net message: the new battle state, the turn
 * state, a turn index and a 64-bit server time when the state ends. The two enums start at
 * lib_pvp_state_loading and lib_pvp_turn_state_start, matching their DefaultValues, so those
 * values are left off the wire and a reader that gets no field keeps them. s2c_pvp_state_now also
 * nests this message as its state field.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// New battle state and turn state, with the server time when the state ends.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_pvp_state_change")]
    public class s2c_pvp_state_change : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_state_change() {}

        /// <summary>
        /// A loading state is never written, so a message announcing loading may carry no field 1
        /// at all.
        /// </summary>
        private e_pvp_state _pvp_state = NetProtocal.e_pvp_state.lib_pvp_state_loading;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pvp_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_pvp_state.lib_pvp_state_loading)]
        public e_pvp_state pvp_state
        {
            get { return _pvp_state; }
            set { _pvp_state = value; }
        }
        private e_pvp_turn_state _pvp_turn_state = NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_start;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pvp_turn_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_pvp_turn_state.lib_pvp_turn_state_start)]
        public e_pvp_turn_state pvp_turn_state
        {
            get { return _pvp_turn_state; }
            set { _pvp_turn_state = value; }
        }
        /// <summary>
        /// turn_index has no range set here; zero is omitted like the other defaults.
        /// </summary>
        private int _turn_index;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"turn_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int turn_index
        {
            get { return _turn_index; }
            set { _turn_index = value; }
        }
        /// <summary>
        /// A long varint; a missing field 4 reads as 0.
        /// </summary>
        private long _state_will_finish_time;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state_will_finish_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long state_will_finish_time
        {
            get { return _state_will_finish_time; }
            set { _state_will_finish_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

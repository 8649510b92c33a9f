/*
 * Describes a server reply with five int fields under tags 1 to 5, which protobuf-net encodes as
 * plain varints. Each field is optional with a default of 0, so a zero value is left off the wire
 * and a missing field reads back as 0. A receiver therefore can't tell an absent value from a real
 * 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// State of the pick-a-gift event.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_choose_get_info")]
    public class s2c_get_choose_get_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_choose_get_info() {}

        private int _end_time;
        /// <summary>
        /// As a 32-bit int, end_time tops out at 2147483647; a negative value is still allowed, but
        /// TwosComplement then spends ten bytes on it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int end_time
        {
            get { return _end_time; }
            set { _end_time = value; }
        }
        /// <summary>
        /// End of today's pick as server time.
        /// </summary>
        private int _t_end_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"t_end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int t_end_time
        {
            get { return _t_end_time; }
            set { _t_end_time = value; }
        }
        private int _choose;
        /// <summary>
        /// choose is a bare int under tag 3 with no enum type here, so nothing in the contract
        /// limits which numbers arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int choose
        {
            get { return _choose; }
            set { _choose = value; }
        }
        private int _day;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }
        /// <summary>
        /// 1 when the gift mail was sent.
        /// </summary>
        private int _is_email_send;
        /// <summary>
        /// Only 0 is left out on the wire; any other value, not just 1, is written and read back as
        /// sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_email_send", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_email_send
        {
            get { return _is_email_send; }
            set { _is_email_send = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

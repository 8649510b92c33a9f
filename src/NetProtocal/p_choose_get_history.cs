/*
 * Holds one past pick as five plain int fields that protobuf-net maps to tags 1 to 5. The calendar
 * date arrives as three separate numbers, and nothing here checks that they form a real date.
 * Every field defaults to 0 and a 0 is not written, so a field missing from the message reads as
 * 0.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One past pick: the date, the event day it belonged to and the gift chosen.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_choose_get_history")]
    public class p_choose_get_history : global::ProtoBuf.IExtensible
    {
        public p_choose_get_history() {}

        private int _year;
        /// <summary>
        /// Each int uses TwosComplement, a varint of the raw value: 300 takes two bytes, while any
        /// negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"year", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int year
        {
            get { return _year; }
            set { _year = value; }
        }
        private int _month;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"month", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int month
        {
            get { return _month; }
            set { _month = value; }
        }
        private int _day;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int day
        {
            get { return _day; }
            set { _day = value; }
        }
        private int _day_th;
        /// <summary>
        /// Kept apart from the calendar fields; a 0 here cannot be told apart from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"day_th", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int day_th
        {
            get { return _day_th; }
            set { _day_th = value; }
        }
        private int _choose;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int choose
        {
            get { return _choose; }
            set { _choose = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Creates the store for unknown fields on first use, so tags this class does not declare
        /// survive a read and write.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes one training slot for protobuf-net, with five int fields and one long under tags 1 to
 * 6, each omitted when it equals 0. set_time, cal_time and the running total_exp travel as sent.
 * No experience is computed in this class, so a reader working from elapsed time uses these values
 * itself.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One training slot: the partner in it, when it was placed and when experience was last
    /// counted.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_train_pos")]
    public class p_train_pos : global::ProtoBuf.IExtensible
    {
        public p_train_pos() {}

        private int _pos_id;
        /// <summary>
        /// pos_id 0 is the default, so a slot numbered 0 is sent without tag 1 and still reads back
        /// as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos_id
        {
            get { return _pos_id; }
            set { _pos_id = value; }
        }
        /// <summary>
        /// 0 when the slot is empty.
        /// </summary>
        private long _partner_unique_id;
        /// <summary>
        /// Sent as a 64-bit varint, so a large id such as 2^40 takes six bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"partner_unique_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long partner_unique_id
        {
            get { return _partner_unique_id; }
            set { _partner_unique_id = value; }
        }
        private int _set_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"set_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int set_time
        {
            get { return _set_time; }
            set { _set_time = value; }
        }
        private int _cal_time;
        /// <summary>
        /// Nothing here keeps cal_time at or after set_time.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cal_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int cal_time
        {
            get { return _cal_time; }
            set { _cal_time = value; }
        }
        private int _total_exp;
        /// <summary>
        /// Total experience is a 32-bit int, and this class never adds to it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"total_exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int total_exp
        {
            get { return _total_exp; }
            set { _total_exp = value; }
        }
        /// <summary>
        /// 1 once the slot is unlocked.
        /// </summary>
        private int _is_unlock;
        /// <summary>
        /// Any other value passes through unchecked, and a locked slot sends no tag 6 because 0 is
        /// the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_unlock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_unlock
        {
            get { return _is_unlock; }
            set { _is_unlock = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

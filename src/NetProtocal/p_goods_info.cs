/*
 * Defines the protobuf-net contract for one goods entry: ids, count, attribute lists, level, exp
 * and overtime, each under a fixed tag, with unread fields kept through IExtensible.
 */
using System;
using System.ComponentModel;
using ProtoBuf;
using System.Collections.Generic;

namespace NetProtocal
{
    [Serializable, ProtoContract(Name = "p_goods_info")]
    public class p_goods_info : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _goods_id;
        [ProtoMember(2, IsRequired = true, Name = "goods_id", DataFormat = DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        /// <summary>
        /// Not tagged, so it is never sent or received; only client code sets it.
        /// </summary>
        public bool isNew = false;

        /// <summary>
        /// The backing field starts at 1 to match DefaultValue(1), so a message without tag 5 reads
        /// as 1, and protobuf-net may leave out a value of 1 when writing.
        /// </summary>
        private int _num = 1;
        [ProtoMember(5, IsRequired = false, Name = "num", DataFormat = DataFormat.TwosComplement), DefaultValue(1)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// Tags jump from 2 to 5; any data under 3 or 4 maps to no member and is kept in the
        /// extension object.
        /// </summary>
        private long _partner_unique_id;
        [ProtoMember(6, IsRequired = false, Name = "partner_unique_id", DataFormat = DataFormat.TwosComplement), DefaultValue(0L)]
        public long partner_unique_id
        {
            get { return _partner_unique_id; }
            set { _partner_unique_id = value; }
        }

        /// <summary>
        /// Both attribute lists start non-null, so a message without their tags still leaves an
        /// empty list rather than null.
        /// </summary>
        private System.Collections.Generic.List<c_attr> _main_attrs = new System.Collections.Generic.List<c_attr>();
        [ProtoMember(7, Name = "main_attrs", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<c_attr> main_attrs
        {
            get { return _main_attrs; }
            set { _main_attrs = value; }
        }

        private System.Collections.Generic.List<c_attr> _vice_attrs = new System.Collections.Generic.List<c_attr>();
        [ProtoMember(8, Name = "vice_attrs", DataFormat = DataFormat.Default)]
        public System.Collections.Generic.List<c_attr> vice_attrs
        {
            get { return _vice_attrs; }
            set { _vice_attrs = value; }
        }

        private int _lv;
        [ProtoMember(9, IsRequired = false, Name = "lv", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private int _exp;
        [ProtoMember(10, IsRequired = false, Name = "exp", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private int _overtime;
        [ProtoMember(11, IsRequired = false, Name = "overtime", DataFormat = DataFormat.TwosComplement), DefaultValue(0)]
        public int overtime
        {
            get { return _overtime; }
            set { _overtime = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

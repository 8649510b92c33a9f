/*
 * Message class for a partner, mapped to protobuf fields 1 to 10 through protobuf-net attributes.
 * id and partner_id are required, and the others are optional with declared defaults. The private
 * fields hold the values, the properties expose them to the serializer, and unknown fields read
 * from the wire are kept in an extension object.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [Serializable, ProtoContract(Name = @"p_partner")]
    public class p_partner : IExtensible
    {
        private long _id;
        private int _partner_id;
        /// <summary>
        /// Starts as an empty list so repeated field 3 can be appended to during deserialization
        /// and reads as empty when absent.
        /// </summary>
        private List<int> _skills = new List<int>();
        /// <summary>
        /// These initial values match the DefaultValue attributes on lv and star. protobuf-net
        /// omits a value equal to its default when writing and keeps the initial value when the
        /// field is absent, so the two must change together.
        /// </summary>
        private int _lv = 1;
        private int _star = 1;
        private int _skin;
        private int _wake;
        private int _lock;
        private int _exp;
        private int _is_pve_partner;
        /// <summary>
        /// Has no ProtoMember attribute, so it is never serialized and only holds local state.
        /// </summary>
        public double curHp;

        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        [ProtoMember(2, IsRequired = true, Name = @"partner_id", DataFormat = DataFormat.TwosComplement)]
        public int partner_id
        {
            get { return _partner_id; }
            set { _partner_id = value; }
        }

        [ProtoMember(3, Name = @"skills", DataFormat = DataFormat.TwosComplement)]
        public List<int> skills
        {
            get { return _skills; }
            set { _skills = value; }
        }

        [DefaultValue((int) 1)]
        [ProtoMember(4, IsRequired = false, Name = @"lv", DataFormat = DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        [DefaultValue((int) 1)]
        [ProtoMember(5, IsRequired = false, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        [DefaultValue((int) 0)]
        [ProtoMember(6, IsRequired = false, Name = @"skin", DataFormat = DataFormat.TwosComplement)]
        public int skin
        {
            get { return _skin; }
            set { _skin = value; }
        }

        [DefaultValue((int) 0)]
        [ProtoMember(7, IsRequired = false, Name = @"wake", DataFormat = DataFormat.TwosComplement)]
        public int wake
        {
            get { return _wake; }
            set { _wake = value; }
        }

        [DefaultValue((int) 0)]
        [ProtoMember(8, IsRequired = false, Name = @"lock", DataFormat = DataFormat.TwosComplement)]
        public int @lock
        {
            get { return _lock; }
            set { _lock = value; }
        }

        [DefaultValue((int) 0)]
        [ProtoMember(9, IsRequired = false, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        [DefaultValue((int) 0)]
        [ProtoMember(10, IsRequired = false, Name = @"is_pve_partner", DataFormat = DataFormat.TwosComplement)]
        public int is_pve_partner
        {
            get { return _is_pve_partner; }
            set { _is_pve_partner = value; }
        }

        private IExtension extensionObject;

        /// <summary>
        /// Creates the extension holder on demand when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}

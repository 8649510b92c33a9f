/*
 * Replaces the skill list of the partner named by id. The id is tag 1, and the skills are repeated
 * ints under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The new skill list of one partner.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_partner_skill_notice")]
    public class s2c_update_partner_skill_notice : global::ProtoBuf.IExtensible
    {
        public s2c_update_partner_skill_notice() {}

        /// <summary>
        /// Zero is not written and reads back as 0, so a message without an id decodes with id 0.
        /// </summary>
        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Not packed: each skill is written as its own tag plus a varint. An empty list writes
        /// nothing for this field and decodes to an empty list.
        /// </summary>
        private List<int> _skills = new List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> skills
        {
            get { return _skills; }
            set { _skills = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

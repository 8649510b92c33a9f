/*
 * Sends the new total experience of one soul pet, with the pet's id as tag 1 and the experience as
 * tag 2.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The new total experience of one soul pet.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_pet_lv_exp")]
    public class s2c_update_pet_lv_exp : global::ProtoBuf.IExtensible
    {
        public s2c_update_pet_lv_exp() {}

        /// <summary>
        /// The id is a 64-bit varint. A missing id reads as 0, the same as the value 0.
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
        /// This is a total, not a gain. An experience of 0 is not sent and reads back as 0, so a
        /// pet at zero experience decodes correctly without the field.
        /// </summary>
        private int _exp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

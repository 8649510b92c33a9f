/*
 * Pairs one soul pet id with a list of item ids to feed it, under tags 1 and 2. Unknown tags go to
 * the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to feed items to a soul pet.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pet_up_lv")]
    public class c2s_pet_up_lv : global::ProtoBuf.IExtensible
    {
        public c2s_pet_up_lv() {}

        private long _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Item ids are int here, unlike the long partner ids in the partner requests. The list
        /// starts empty, and each element is written as its own unpacked tag 2 entry, so the order
        /// sent is the order received.
        /// </summary>
        private List<int> _cost_id_list = new List<int>();
        [global::ProtoBuf.ProtoMember(2, Name=@"cost_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> cost_id_list
        {
            get { return _cost_id_list; }
            set { _cost_id_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

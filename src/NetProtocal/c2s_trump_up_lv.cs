/*
 * Defines the protobuf-net contract for a request that carries an id and a list of cost ids under
 * tags 1 and 2.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace NetProtocal
{
    [Serializable, ProtoContract(Name = "c2s_trump_up_lv")]
    public class c2s_trump_up_lv : IExtensible
    {
        private int _id;
        [ProtoMember(1, IsRequired = true, Name = "id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private System.Collections.Generic.List<int> _cost_id_list = new System.Collections.Generic.List<int>();
        [ProtoMember(2, Name = "cost_id_list", DataFormat = DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> cost_id_list
        {
            get { return _cost_id_list; }
            set { _cost_id_list = value; }
        }

        /// <summary>
        /// old_vice_attrs, old_lv and new_lv carry no ProtoMember tag, so they are never serialized
        /// and only hold client-side values.
        /// </summary>
        public System.Collections.Generic.List<c_attr> old_vice_attrs;

        public int old_lv;

        public int new_lv;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

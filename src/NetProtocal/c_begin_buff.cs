/*
 * Pairs one role_id with a list of buff config ids, forming the element type of
 * c_battle_info.begin_buffs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_begin_buff")]
    public class c_begin_buff : global::ProtoBuf.IExtensible
    {
        public c_begin_buff() {}
        /// <summary>
        /// Declared before role_id but tagged 2. Field numbers, not declaration order, identify
        /// members on the wire, so reordering these declarations changes nothing, while renumbering
        /// would break existing readers.
        /// </summary>
        private global::System.Collections.Generic.List<int> _cfg_buff_ids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"cfg_buff_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> cfg_buff_ids
        {
            get { return _cfg_buff_ids; }
            set { _cfg_buff_ids = value; }
        }

        /// <summary>
        /// Required int, written even when it is 0.
        /// </summary>
        private int _role_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"role_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int role_id
        {
            get { return _role_id; }
            set { _role_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

/*
 * Wraps a list of c_battle_actor_info so that a group of actors can be one element of another
 * list. c_battle_info.actor_infos_right holds these wrappers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_battle_actor_info_arr")]
    public class c_battle_actor_info_arr : global::ProtoBuf.IExtensible
    {
        public c_battle_actor_info_arr() {}
        private global::System.Collections.Generic.List<c_battle_actor_info> _actor_infos = new global::System.Collections.Generic.List<c_battle_actor_info>();
        /// <summary>
        /// Each actor is a length-prefixed field 1. The list starts empty, and an empty group
        /// serializes to zero bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"actor_infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_battle_actor_info> actor_infos
        {
            get { return _actor_infos; }
            set { _actor_infos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

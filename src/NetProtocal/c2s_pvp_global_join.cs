/*
 * Message c2s_pvp_global_join whose only field is a list of c_pvp_pos entries, each an id, pos and
 * type triple.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_pvp_global_join")]
    public class c2s_pvp_global_join : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_global_join() {}
        private global::System.Collections.Generic.List<c_pvp_pos> _pvp_poses = new global::System.Collections.Generic.List<c_pvp_pos>();
        /// <summary>
        /// Repeated and not packed: each c_pvp_pos is written as its own length-prefixed field 1.
        /// Two entries give two fields, and an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"pvp_poses", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<c_pvp_pos> pvp_poses
        {
            get { return _pvp_poses; }
            set { _pvp_poses = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

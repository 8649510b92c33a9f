/*
 * Sends the list of fought story battles whose rewards are claimed. protobuf-net writes each
 * p_battle as its own tag 1 entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Request to claim the rewards of story battles that were fought.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pve_battle_reward")]
    public class c2s_pve_battle_reward : global::ProtoBuf.IExtensible
    {
        public c2s_pve_battle_reward() {}

        /// <summary>
        /// DataFormat.Default makes each p_battle a nested length-delimited message. The list
        /// starts empty, so a request with no battles sends an empty body.
        /// </summary>
        private List<p_battle> _battle = new List<p_battle>();
        [global::ProtoBuf.ProtoMember(1, Name=@"battle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_battle> battle
        {
            get { return _battle; }
            set { _battle = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Tells the client which reward config produced a grant and what the grant contained. The
 * reward_id is tag 1 and the rewards are repeated under tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Rewards given to the player, with the reward config they came from.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_reward_info")]
    public class s2c_reward_info : global::ProtoBuf.IExtensible
    {
        public s2c_reward_info() {}

        /// <summary>
        /// A zero id is not written and reads back as 0, so the receiver cannot tell an id of 0
        /// from a missing one.
        /// </summary>
        private int _reward_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }
        /// <summary>
        /// Each p_reward_msg is its own element of field 2, appended in wire order. With no
        /// elements the list stays empty rather than null.
        /// </summary>
        private List<p_reward_msg> _rewards = new List<p_reward_msg>();
        [global::ProtoBuf.ProtoMember(2, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_reward_msg> rewards
        {
            get { return _rewards; }
            set { _rewards = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

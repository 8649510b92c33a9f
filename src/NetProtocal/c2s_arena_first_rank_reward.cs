/*
 * Names a single reward to claim by its id, as field 1 of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to claim one best-rank reward.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_arena_first_rank_reward")]
    public class c2s_arena_first_rank_reward : global::ProtoBuf.IExtensible
    {
        public c2s_arena_first_rank_reward() {}

        /// <summary>
        /// A reward_id of 0 equals the DefaultValue and is not serialized, so the receiver cannot
        /// tell it apart from an unset field.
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
        /// Holds fields read from the wire that this class does not declare. It is created on
        /// demand, so those fields survive a re-serialize.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

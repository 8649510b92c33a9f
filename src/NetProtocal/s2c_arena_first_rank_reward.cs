/*
 * Reply that carries a result code under tag 1 and the claimed reward id under tag 2, both
 * varint-encoded. A field equal to its declared default is left out when serialized.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the claim, naming the reward claimed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_arena_first_rank_reward")]
    public class s2c_arena_first_rank_reward : global::ProtoBuf.IExtensible
    {
        public s2c_arena_first_rank_reward() {}

        /// <summary>
        /// Left off the wire when ok, so the reader cannot tell absence from success.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Zero is the default and is not sent, so a reply without tag 2 reads as reward 0.
        /// </summary>
        private int _reward_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reward_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

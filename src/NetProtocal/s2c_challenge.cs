/*
 * Fight reply made of a result code at tag 1 and a repeated reward field at tag 2. Each reward is
 * written as its own length-delimited tag 2 entry holding a nested message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Reply to the dungeon fight, with the rewards on a win.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_challenge")]
    public class s2c_challenge : global::ProtoBuf.IExtensible
    {
        public s2c_challenge() {}

        /// <summary>
        /// Absent on the wire when ok, and read as ok when missing.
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
        /// Starts as an empty list, so it is not null on a new instance. Protobuf-net appends
        /// decoded rewards to it, so an empty list means no tag 2 entries arrived.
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

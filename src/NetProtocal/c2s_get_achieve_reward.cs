/*
 * Names one achievement whose reward is claimed, as varint field 1 of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to claim the reward of one achievement.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_achieve_reward")]
    public class c2s_get_achieve_reward : global::ProtoBuf.IExtensible
    {
        public c2s_get_achieve_reward() {}

        /// <summary>
        /// An achieveID of 0 matches the DefaultValue and is not sent, so the receiver sees the
        /// same 0 whether it was set or not.
        /// </summary>
        private int _achieveID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"achieveID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int achieveID
        {
            get { return _achieveID; }
            set { _achieveID = value; }
        }
        /// <summary>
        /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Sends which of today's gifts the player picked, as one varint field of a protobuf-net message.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to pick one of today's gifts.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_choose_get_choose")]
    public class c2s_choose_get_choose : global::ProtoBuf.IExtensible
    {
        public c2s_choose_get_choose() {}

        /// <summary>
        /// The pick is sent as given. A value of 0 is the DefaultValue, so it is dropped from the
        /// wire and arrives as 0.
        /// </summary>
        private int _choose;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"choose", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int choose
        {
            get { return _choose; }
            set { _choose = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

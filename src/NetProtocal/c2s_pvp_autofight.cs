/*
 * Sends the auto fight switch as one int under tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to turn auto fight on (1) or off (0).
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_autofight")]
    public class c2s_pvp_autofight : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_autofight() {}

        private int _is_auto;
        /// <summary>
        /// Because 0 is the DefaultValue, switching auto fight off sends an empty body and the
        /// server sees no tag 1. Any value other than 0 or 1 is passed through unchecked.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_auto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_auto
        {
            get { return _is_auto; }
            set { _is_auto = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

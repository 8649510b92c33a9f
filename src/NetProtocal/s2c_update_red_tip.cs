/*
 * Pushes the one red point whose state changed, as a nested p_red_tip in tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// State of one red point that changed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_red_tip")]
    public class s2c_update_red_tip : global::ProtoBuf.IExtensible
    {
        public s2c_update_red_tip() {}

        /// <summary>
        /// DefaultValue(null) and no initializer mean that a message without this field decodes to
        /// null, so check for null before reading it.
        /// </summary>
        private p_red_tip _update_red_tip;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"update_red_tip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_red_tip update_red_tip
        {
            get { return _update_red_tip; }
            set { _update_red_tip = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

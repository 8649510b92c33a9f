/*
 * Pushes the one score that changed, as a nested p_score message in tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Notice that one score changed; the entry replaces the one with the same score_type.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_update_score")]
    public class s2c_update_score : global::ProtoBuf.IExtensible
    {
        public s2c_update_score() {}

        /// <summary>
        /// There is no initializer, so a message without this field leaves it null. The receiver
        /// must check for null before matching its score_type.
        /// </summary>
        private p_score _score_info;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"score_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_score score_info
        {
            get { return _score_info; }
            set { _score_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

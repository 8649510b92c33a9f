/*
 * Declares a protobuf-net message that wraps one p_mcity_defence as a length-prefixed nested
 * message at required tag 1, with an extension store for unknown fields.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_set_defence")]
    public class c2s_mcity_set_defence : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_set_defence() {}
        
        private p_mcity_defence _defence_info;
        /// <summary>
        /// DataFormat.Default on a class-typed member embeds the object as a nested message under
        /// tag 1 instead of merging its fields into this one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"defence_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public p_mcity_defence defence_info
        {
            get { return _defence_info; }
            set { _defence_info = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

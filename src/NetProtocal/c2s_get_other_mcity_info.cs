/*
 * Declares a protobuf-net message whose only payload is a 64-bit player id at tag 1, plus an
 * extension store for unrecognised fields.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_other_mcity_info")]
    public class c2s_get_other_mcity_info : global::ProtoBuf.IExtensible
    {
        public c2s_get_other_mcity_info() {}
        
        private long _obj_player_id;
        /// <summary>
        /// The long covers the full int64 range, and IsRequired means the id is sent even when it
        /// is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"obj_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long obj_player_id
        {
            get { return _obj_player_id; }
            set { _obj_player_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

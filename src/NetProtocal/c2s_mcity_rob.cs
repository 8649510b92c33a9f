/*
 * Declares a protobuf-net message pairing a required 64-bit player id at tag 1 with a required
 * int32 goods id at tag 2; both are written on every serialization, even when zero.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_rob")]
    public class c2s_mcity_rob : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_rob() {}
        
        private long _obj_player_id;
        /// <summary>
        /// Tags, not declaration order, decide where each value lands on the wire, so keep 1 and 2
        /// fixed if members are reordered.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"obj_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long obj_player_id
        {
            get { return _obj_player_id; }
            set { _obj_player_id = value; }
        }
        private int _goods_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

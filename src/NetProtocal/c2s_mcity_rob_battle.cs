/*
 * Declares a protobuf-net message with a required player id at tag 1, a required goods id at tag 2
 * and an optional int32 result at tag 3 that defaults to 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_rob_battle")]
    public class c2s_mcity_rob_battle : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_rob_battle() {}
        
        private long _obj_player_id;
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
        /// <summary>
        /// Keep this initializer equal to the DefaultValue below: a result of 1 is left off the
        /// wire, and a reader that sees no tag 3 keeps the initializer, so both ends see 1; any
        /// other value, such as 0, is written.
        /// </summary>
        private int _result = (int)1;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((int)1)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

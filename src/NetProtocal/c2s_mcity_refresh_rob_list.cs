/*
 * Declares a protobuf-net message holding one required int32 goods id at tag 1; the layout matches
 * c2s_get_mcity_rob_list, so the same bytes decode as either.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_refresh_rob_list")]
    public class c2s_mcity_refresh_rob_list : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_refresh_rob_list() {}
        
        private int _goods_id;
        /// <summary>
        /// IsRequired makes the serializer emit the id even when it is 0, where an optional member
        /// with a default would be skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"goods_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

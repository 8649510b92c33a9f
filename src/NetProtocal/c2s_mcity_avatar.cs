/*
 * Declares a protobuf-net message holding one required int32 avatar id at tag 1; for the same id
 * its serialized bytes equal those of c2s_mcity_buy_avatar.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_mcity_avatar")]
    public class c2s_mcity_avatar : global::ProtoBuf.IExtensible
    {
        public c2s_mcity_avatar() {}
        
        private int _avatar_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"avatar_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int avatar_id
        {
            get { return _avatar_id; }
            set { _avatar_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// With createIfMissing false this can return null when no unknown field was read; with
        /// true the store is allocated on demand.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

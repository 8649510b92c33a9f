/*
 * Message s2c_pvp_change_focus holding one required int battle_id, laid out the same way as in
 * c2s_pvp_change_focus: field 1 as a varint.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"s2c_pvp_change_focus")]
    public class s2c_pvp_change_focus : global::ProtoBuf.IExtensible
    {
        public s2c_pvp_change_focus() {}
        /// <summary>
        /// Required, so a battle_id of 0 is still sent; a value of 12 encodes as bytes 08 0C.
        /// </summary>
        private int _battle_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int battle_id
        {
            get { return _battle_id; }
            set { _battle_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

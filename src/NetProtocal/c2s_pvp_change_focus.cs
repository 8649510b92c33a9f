/*
 * Message c2s_pvp_change_focus carrying one required battle_id, with the same name, type and tag
 * that s2c_pvp_change_focus uses.
 */
using System;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c2s_pvp_change_focus")]
    public class c2s_pvp_change_focus : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_change_focus() {}
        private int _battle_id;
        /// <summary>
        /// Required, so battle_id is written even when it is 0. As a TwosComplement varint, a
        /// negative value takes ten bytes on the wire.
        /// </summary>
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

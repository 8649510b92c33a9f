/*
 * Sends one map node number as an int under tag 1.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to save the player's node on the story map.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_upload_pve_player_pos")]
    public class c2s_upload_pve_player_pos : global::ProtoBuf.IExtensible
    {
        public c2s_upload_pve_player_pos() {}

        private int _pos;
        /// <summary>
        /// A node of 0 equals the DefaultValue and is omitted, so position 0 and no position look
        /// the same on the wire. Negative values cost ten bytes under TwosComplement varint
        /// encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Declares a protobuf-net message for one entry of the list in s2c_get_mcity_rob_list: a player
 * id, nickname and major id that are always written, a repeated list of p_mcity_partner, and an
 * optional int32 state.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_mcity_rob")]
    public class p_mcity_rob : global::ProtoBuf.IExtensible
    {
        public p_mcity_rob() {}
        
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private string _nickname;
        /// <summary>
        /// A string is encoded as UTF-8 bytes behind a length prefix.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        private int _major_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int major_id
        {
            get { return _major_id; }
            set { _major_id = value; }
        }
        /// <summary>
        /// Created up front so callers can add entries straight away; each element is written as
        /// its own tag 4 nested message, and an empty list writes nothing.
        /// </summary>
        private List<p_mcity_partner> _partner_list = new List<p_mcity_partner>();
        [global::ProtoBuf.ProtoMember(4, Name=@"partner_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_mcity_partner> partner_list
        {
            get { return _partner_list; }
            set { _partner_list = value; }
        }
        private int _state;
        /// <summary>
        /// With DefaultValue 0 and IsRequired false, a state of 0 is omitted on write, and a reader
        /// that finds no tag 5 leaves the field at 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Describes one battle action for the server: the acting unit, the skill, the unit clicked, the
 * full set of units hit, and a client_index number. protobuf-net maps the five properties to tags
 * 1 to 5, so those tags must not change. Unknown tags are kept in the extension object.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One command of the player: who acts, with which skill, on which targets.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_pvp_battle_command")]
    public class c2s_pvp_battle_command : global::ProtoBuf.IExtensible
    {
        public c2s_pvp_battle_command() {}

        private int _releaser_battle_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"releaser_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int releaser_battle_id
        {
            get { return _releaser_battle_id; }
            set { _releaser_battle_id = value; }
        }
        private int _skill_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        private int _click_target_battle_id;
        /// <summary>
        /// Sent separately from target_battle_ids. Nothing here ties the two together, so the
        /// clicked unit need not appear in the list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"click_target_battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int click_target_battle_id
        {
            get { return _click_target_battle_id; }
            set { _click_target_battle_id = value; }
        }
        /// <summary>
        /// Starts empty and is written unpacked, one tag 4 varint per id. An empty list adds
        /// nothing to the message.
        /// </summary>
        private List<int> _target_battle_ids = new List<int>();
        [global::ProtoBuf.ProtoMember(4, Name=@"target_battle_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> target_battle_ids
        {
            get { return _target_battle_ids; }
            set { _target_battle_ids = value; }
        }
        private int _client_index;
        /// <summary>
        /// Like every int field here, a value of 0 is left off the wire, so a client_index of 0
        /// reads back as 0 through the field's default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"client_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int client_index
        {
            get { return _client_index; }
            set { _client_index = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

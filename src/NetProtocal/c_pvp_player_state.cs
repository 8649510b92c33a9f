/*
 * Holds one player's state as a protobuf message: a required id and name, plus an optional
 * progress int and completion flag. The two optional fields default to 0 and false and are left
 * out on write at those values. A state with progress 0 and is_complete false therefore sends only
 * the id and name.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"c_pvp_player_state")]
    public class c_pvp_player_state : global::ProtoBuf.IExtensible
    {
        public c_pvp_player_state() {}
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        /// <summary>
        /// Required string with no initializer; a new instance holds null until it is set.
        /// </summary>
        private string _player_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }
        /// <summary>
        /// Omitted when 0 and read back as 0 when absent; progress 40 encodes as bytes 18 28.
        /// </summary>
        private int _progress = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int progress
        {
            get { return _progress; }
            set { _progress = value; }
        }
        /// <summary>
        /// Omitted when false; true encodes as bytes 20 01.
        /// </summary>
        private bool _is_complete = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"is_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_complete
        {
            get { return _is_complete; }
            set { _is_complete = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}

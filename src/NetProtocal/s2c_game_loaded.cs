/*
 * Load-complete notice with a single int flag at tag 1, sent as a varint and left out when 0. The
 * class passes the value through without interpreting it.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Tells the client the game data is loaded; is_wait becomes the reconnect's game start state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_game_loaded")]
    public class s2c_game_loaded : global::ProtoBuf.IExtensible
    {
        public s2c_game_loaded() {}

        /// <summary>
        /// Defaults to 0, so a message without tag 1 and one carrying 0 read the same. Nonzero
        /// values arrive unchanged.
        /// </summary>
        private int _is_wait;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_wait", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_wait
        {
            get { return _is_wait; }
            set { _is_wait = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Asks for the arena opponents, with a flag in field 1 telling whether fresh ones are wanted.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request for the opponents; is_refresh is 1 when the player asked for new ones.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_get_arena_challenge_list")]
    public class c2s_get_arena_challenge_list : global::ProtoBuf.IExtensible
    {
        public c2s_get_arena_challenge_list() {}

        /// <summary>
        /// 1 requests new opponents. The default 0 is not written, so a plain request is an empty
        /// message. Any other value is sent as given, because nothing here limits it to 0 or 1.
        /// </summary>
        private int _is_refresh;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_refresh", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int is_refresh
        {
            get { return _is_refresh; }
            set { _is_refresh = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Opponent list reply with a result code at tag 1, repeated opponent records at tag 2 and a
 * seconds count at tag 3. Scalars at their defaults are skipped on the wire and the list starts
 * empty. A reply can therefore arrive carrying only the code and the wait time.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Opponents to challenge. When the code is not ok, left_second tells how long until a refresh
    /// is allowed.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_arena_challenge_list")]
    public class s2c_get_arena_challenge_list : global::ProtoBuf.IExtensible
    {
        public s2c_get_arena_challenge_list() {}

        /// <summary>
        /// Left out when ok, so an empty message decodes as success with no opponents.
        /// </summary>
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Not null on a new instance, and decoded opponents are appended in wire order.
        /// </summary>
        private List<p_arena_player_info> _arena_player_list = new List<p_arena_player_info>();
        [global::ProtoBuf.ProtoMember(2, Name=@"arena_player_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_arena_player_info> arena_player_list
        {
            get { return _arena_player_list; }
            set { _arena_player_list = value; }
        }
        /// <summary>
        /// Seconds remaining, sent as a varint and left out when 0. For example, a value of 90
        /// means a refresh opens in one and a half minutes.
        /// </summary>
        private int _left_second;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"left_second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_second
        {
            get { return _left_second; }
            set { _left_second = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

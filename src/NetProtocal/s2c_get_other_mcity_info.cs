/*
 * Declares a protobuf-net reply holding an e_code, a player id, a nickname, an avatar id, a
 * repeated list of int32 build ids and an int32 in_city value, all optional.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_other_mcity_info")]
    public class s2c_get_other_mcity_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_other_mcity_info() {}
        
        private e_code _code = NetProtocal.e_code.ok;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(NetProtocal.e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private long _obj_player_id;
        /// <summary>
        /// A player id of 0 is omitted; any other id in the int64 range is written as a varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"obj_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long obj_player_id
        {
            get { return _obj_player_id; }
            set { _obj_player_id = value; }
        }
        /// <summary>
        /// Initialized to the same empty string as its DefaultValue, so an empty nickname is not
        /// written and a reader without tag 3 gets an empty string rather than null.
        /// </summary>
        private string _obj_nickname = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"obj_nickname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string obj_nickname
        {
            get { return _obj_nickname; }
            set { _obj_nickname = value; }
        }
        /// <summary>
        /// The avatar id defaults to 1, not 0: a value of 1 is left off the wire while 0 is written
        /// explicitly, so the initializer and the attribute must change together.
        /// </summary>
        private int _avatar_id = (int)1;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"avatar_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue((int)1)]
        public int avatar_id
        {
            get { return _avatar_id; }
            set { _avatar_id = value; }
        }
        private List<int> _build_id_list = new List<int>();
        /// <summary>
        /// Not marked packed, so each build id is written as its own tag 5 key plus varint; three
        /// ids 1, 2 and 3 take six bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"build_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> build_id_list
        {
            get { return _build_id_list; }
            set { _build_id_list = value; }
        }
        private int _in_city;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"in_city", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int in_city
        {
            get { return _in_city; }
            set { _in_city = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

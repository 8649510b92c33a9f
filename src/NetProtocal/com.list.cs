/*
 * Declares protobuf-net message contracts: plain classes whose properties map to numbered protobuf
 * fields, with no logic beyond storing values. The attributes drive serialization. ProtoContract
 * names each message, and ProtoMember gives each property its wire tag, its encoding and whether
 * it is always written. Messages nest by reference: s2c_get_arena_rank holds p_arena_rank entries,
 * each may hold a c_player_module_info, and that carries p_pet, p_goods_info, p_major, p_partner
 * and p_partner_pos values. Every class keeps an extension buffer, so fields with tags it does not
 * declare survive a read followed by a rewrite.
 */
namespace NetProtocal
{
    /// <summary>
    /// The Name on ProtoContract is the message name used in schema output, so renaming the C#
    /// class leaves it unchanged. Only the tag numbers on each ProtoMember identify fields on the
    /// wire. Changing a tag breaks compatibility with peers built against the old number, but
    /// reordering the declarations does not.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_arena_log")]
    public class p_arena_log : ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs a parameterless constructor to build an instance before reading.
        /// Field initializers run as part of construction, so any optional field the stream omits
        /// keeps its initialized default (1 for att_type and result) rather than zero.
        /// </summary>
        public p_arena_log()
        {
        }

        private long _log_id;

        /// <summary>
        /// IsRequired makes this field always written, even when it is 0. TwosComplement stores the
        /// long as a plain varint: a log_id of 5 encodes as key 0x08 then 0x05, two bytes in total.
        /// Any negative value takes ten bytes for the value.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"log_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long log_id
        {
            get { return _log_id; }
            set { _log_id = value; }
        }

        private string _obj_nickname;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"obj_nickname", DataFormat = ProtoBuf.DataFormat.Default)]
        public string obj_nickname
        {
            get { return _obj_nickname; }
            set { _obj_nickname = value; }
        }

        /// <summary>
        /// The initializer value and DefaultValue(1) must agree. When att_type is 1 the serializer
        /// skips it, and the reader, finding nothing, leaves the initialized 1, so the round trip
        /// is exact. If the initializer were dropped, an unsent 1 would come back as 0.
        /// </summary>
        private int _att_type = 1;

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"att_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int att_type
        {
            get { return _att_type; }
            set { _att_type = value; }
        }

        /// <summary>
        /// Uses the same pairing as att_type, so a result of 1 costs no bytes. A result of 0
        /// differs from the default and is therefore written explicitly.
        /// </summary>
        private int _result = 1;

        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"result", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// There is no initializer here because default(int) is already 0. A rank of 0 is omitted
        /// on the wire and reads back as 0.
        /// </summary>
        private int _rank;

        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private long _video_id;

        /// <summary>
        /// A video_id of 0 is treated as absent and not written, so 0 cannot be told apart from
        /// "not sent" on the receiving side.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"video_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long video_id
        {
            get { return _video_id; }
            set { _video_id = value; }
        }

        /// <summary>
        /// This holds the bytes of fields whose tags the class does not declare, so they are
        /// re-emitted when the object is serialized again. It stays null until protobuf-net asks
        /// for it with createIfMissing set to true.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // The library helper creates the extension store through the ref argument only when
            // asked to. Read-only callers passing false get whatever already exists, which may be
            // null.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c2s_get_arena_rank")]
    public class c2s_get_arena_rank : ProtoBuf.IExtensible
    {
        public c2s_get_arena_rank()
        {
        }

        /// <summary>
        /// Because the default is 1, a request for page 1 serializes to zero bytes. Only other page
        /// numbers, including 0, put a field on the wire.
        /// </summary>
        private int _now_page = 1;

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"now_page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int now_page
        {
            get { return _now_page; }
            set { _now_page = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"s2c_get_arena_rank")]
    public class s2c_get_arena_rank : ProtoBuf.IExtensible
    {
        public s2c_get_arena_rank()
        {
        }

        /// <summary>
        /// This is an unpacked repeated field: each p_arena_rank is written as its own
        /// length-delimited entry under key 0x0A, and an empty list writes nothing. The list is
        /// created up front so the reader can append decoded entries directly. A list received with
        /// no entries stays empty rather than null.
        /// </summary>
        private System.Collections.Generic.List<p_arena_rank> _rank_player_list = new System.Collections.Generic.List<p_arena_rank>();

        [ProtoBuf.ProtoMember(1, Name = @"rank_player_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<p_arena_rank> rank_player_list
        {
            get { return _rank_player_list; }
            set { _rank_player_list = value; }
        }

        private int _total_page;

        /// <summary>
        /// Tags jump from 1 to 5, leaving 2 to 4 undeclared. If a peer sends any of those tags, the
        /// values land in the extension buffer instead of failing the read.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"total_page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }

        private int _now_page;

        /// <summary>
        /// This default is 0, unlike the request's page default of 1. A reply carrying page 0 omits
        /// the field, and the reader sees 0 again.
        /// </summary>
        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"now_page", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int now_page
        {
            get { return _now_page; }
            set { _now_page = value; }
        }

        private int _update_time;

        /// <summary>
        /// update_time is a 32-bit int in varint form, so values above int.MaxValue do not fit. A
        /// value of 0 is not written.
        /// </summary>
        [ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"update_time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int update_time
        {
            get { return _update_time; }
            set { _update_time = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_arena_rank")]
    public class p_arena_rank : ProtoBuf.IExtensible
    {
        public p_arena_rank()
        {
        }

        private int _rank;

        /// <summary>
        /// Both rank and player_id are always written, so every entry in the reply's list carries
        /// them even when they are zero.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"rank", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private long _player_id;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private c_player_module_info _player_module_info;

        /// <summary>
        /// This is an optional nested message: null is not written, and a missing field leaves it
        /// null. When present, the nested object is encoded as a length-prefixed block under tag 3,
        /// so readers must null-check before using it.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"player_module_info", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public c_player_module_info player_module_info
        {
            get { return _player_module_info; }
            set { _player_module_info = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c2s_get_arena_player_info")]
    public class c2s_get_arena_player_info : ProtoBuf.IExtensible
    {
        public c2s_get_arena_player_info()
        {
        }

        private long _player_id;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"s2c_get_arena_player_info")]
    public class s2c_get_arena_player_info : ProtoBuf.IExtensible
    {
        public s2c_get_arena_player_info()
        {
        }

        private p_arena_player_info _arena_player_info;

        /// <summary>
        /// The nested message is required, so it is written even when it carries only default
        /// values. It has no initializer, so it stays null until it is assigned or read.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"arena_player_info", DataFormat = ProtoBuf.DataFormat.Default)]
        public p_arena_player_info arena_player_info
        {
            get { return _arena_player_info; }
            set { _arena_player_info = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// This message declares no fields: the message type itself is the whole payload. With an empty
    /// extension buffer it serializes to zero bytes.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"s2c_arena_be_challenge")]
    public class s2c_arena_be_challenge : ProtoBuf.IExtensible
    {
        public s2c_arena_be_challenge()
        {
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c2s_world_chat")]
    public class c2s_world_chat : ProtoBuf.IExtensible
    {
        public c2s_world_chat()
        {
        }

        private string _content;

        /// <summary>
        /// The string is written as UTF-8 bytes behind a length prefix. A five-character ASCII text
        /// costs one key byte, one length byte and five data bytes.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"content", DataFormat = ProtoBuf.DataFormat.Default)]
        public string content
        {
            get { return _content; }
            set { _content = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"broadcast_param")]
    public class broadcast_param : ProtoBuf.IExtensible
    {
        public broadcast_param()
        {
        }

        /// <summary>
        /// The enum travels as its underlying integer in varint form, and its default value is
        /// omitted from the wire. The initializer and DefaultValue must name the same member, or an
        /// unsent value would come back as the enum's zero member.
        /// </summary>
        private e_broadcast_param_type _type = e_broadcast_param_type.normal;

        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(e_broadcast_param_type.normal)]
        public e_broadcast_param_type type
        {
            get { return _type; }
            set { _type = value; }
        }

        private string _str;

        /// <summary>
        /// Tag 2 is required while tag 1 is optional, so a parameter of default type serializes as
        /// str alone.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"str", DataFormat = ProtoBuf.DataFormat.Default)]
        public string str
        {
            get { return _str; }
            set { _str = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Like s2c_arena_be_challenge, this class has no declared fields and carries only extension
    /// data, if any.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c_test")]
    public class c_test : ProtoBuf.IExtensible
    {
        public c_test()
        {
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c_reward_goods")]
    public class c_reward_goods : ProtoBuf.IExtensible
    {
        public c_reward_goods()
        {
        }

        private int _goods_id;

        /// <summary>
        /// goods_id is always sent. goods_num uses the omit-when-1 pattern, so a single item of id
        /// 7 encodes as just key 0x08 and value 0x07.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"goods_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int goods_id
        {
            get { return _goods_id; }
            set { _goods_id = value; }
        }

        /// <summary>
        /// Since goods_num defaults to 1, a stream that omits it yields a count of one, not zero.
        /// </summary>
        private int _goods_num = 1;

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"goods_num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int goods_num
        {
            get { return _goods_num; }
            set { _goods_num = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Most fields here are required, so every hero writes all of them even at zero. The field key
    /// is (tag &lt;&lt; 3) | wiretype. Tags 1 to 15 fit a one-byte key, while tags 16 and up need
    /// two bytes. For example, crit_hurt at tag 16 gives (16 &lt;&lt; 3) = 128, encoded as 0x80
    /// 0x01.
    /// </summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c_hero")]
    public class c_hero : ProtoBuf.IExtensible
    {
        public c_hero()
        {
        }

        private long _id;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _base_id;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"base_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int base_id
        {
            get { return _base_id; }
            set { _base_id = value; }
        }
        private e_obj_type _mark;

        /// <summary>
        /// The enum is sent as its integer value and is always written, even when it equals the
        /// enum's zero member.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"mark", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public e_obj_type mark
        {
            get { return _mark; }
            set { _mark = value; }
        }
        private long _player_id;

        [ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private int _skin;

        [ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"skin", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int skin
        {
            get { return _skin; }
            set { _skin = value; }
        }
        private int _lv;

        [ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"lv", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private int _att;

        /// <summary>
        /// Tags jump from 6 to 10, leaving 7 to 9 unused. Stats continue in sequence from tag 10 up
        /// to 28.
        /// </summary>
        [ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"att", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int att
        {
            get { return _att; }
            set { _att = value; }
        }

        private int _def;

        [ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"def", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int def
        {
            get { return _def; }
            set { _def = value; }
        }

        private int _hp;

        [ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        private int _speed;

        [ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"speed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int speed
        {
            get { return _speed; }
            set { _speed = value; }
        }

        private int _crit;

        [ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"crit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int crit
        {
            get { return _crit; }
            set { _crit = value; }
        }

        private int _anti_crit;

        [ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"anti_crit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int anti_crit
        {
            get { return _anti_crit; }
            set { _anti_crit = value; }
        }

        private int _crit_hurt;

        /// <summary>
        /// This is the first tag past 15, so from here through tag 28, and for the lists at tags 40
        /// and 41, each field pays a two-byte key.
        /// </summary>
        [ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"crit_hurt", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int crit_hurt
        {
            get { return _crit_hurt; }
            set { _crit_hurt = value; }
        }

        private int _hit;

        [ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"hit", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int hit
        {
            get { return _hit; }
            set { _hit = value; }
        }

        private int _dodge;

        [ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"dodge", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int dodge
        {
            get { return _dodge; }
            set { _dodge = value; }
        }

        private int _add_hurt_fixed;

        [ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"add_hurt_fixed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_hurt_fixed
        {
            get { return _add_hurt_fixed; }
            set { _add_hurt_fixed = value; }
        }

        private int _add_hurt_rate;

        [ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"add_hurt_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_hurt_rate
        {
            get { return _add_hurt_rate; }
            set { _add_hurt_rate = value; }
        }

        private int _reduce_hurt_fixed;

        [ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"reduce_hurt_fixed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int reduce_hurt_fixed
        {
            get { return _reduce_hurt_fixed; }
            set { _reduce_hurt_fixed = value; }
        }

        private int _reduce_hurt_rate;

        [ProtoBuf.ProtoMember(22, IsRequired = true, Name = @"reduce_hurt_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int reduce_hurt_rate
        {
            get { return _reduce_hurt_rate; }
            set { _reduce_hurt_rate = value; }
        }

        private int _add_heal_rate;

        [ProtoBuf.ProtoMember(23, IsRequired = true, Name = @"add_heal_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_heal_rate
        {
            get { return _add_heal_rate; }
            set { _add_heal_rate = value; }
        }

        private int _reduce_heal_rate;

        [ProtoBuf.ProtoMember(24, IsRequired = true, Name = @"reduce_heal_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int reduce_heal_rate
        {
            get { return _reduce_heal_rate; }
            set { _reduce_heal_rate = value; }
        }

        private int _add_beheal_rate;

        [ProtoBuf.ProtoMember(25, IsRequired = true, Name = @"add_beheal_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_beheal_rate
        {
            get { return _add_beheal_rate; }
            set { _add_beheal_rate = value; }
        }

        private int _dec_beheal_rate;

        [ProtoBuf.ProtoMember(26, IsRequired = true, Name = @"dec_beheal_rate", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int dec_beheal_rate
        {
            get { return _dec_beheal_rate; }
            set { _dec_beheal_rate = value; }
        }

        private int _add_heal_fixed;

        [ProtoBuf.ProtoMember(27, IsRequired = true, Name = @"add_heal_fixed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int add_heal_fixed
        {
            get { return _add_heal_fixed; }
            set { _add_heal_fixed = value; }
        }

        private int _cur_hp;

        /// <summary>
        /// cur_hp is a separate required field from hp at tag 12. Both are always written.
        /// </summary>
        [ProtoBuf.ProtoMember(28, IsRequired = true, Name = @"cur_hp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int cur_hp
        {
            get { return _cur_hp; }
            set { _cur_hp = value; }
        }

        /// <summary>
        /// This is an unpacked repeated int. Each element repeats the key for tag 40: 320, encoded
        /// as 0xC0 0x02. Three skills therefore cost six key bytes plus one varint per value. The
        /// list starts empty so the reader can append into it.
        /// </summary>
        private System.Collections.Generic.List<int> _skills = new System.Collections.Generic.List<int>();

        [ProtoBuf.ProtoMember(40, Name = @"skills", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> skills
        {
            get { return _skills; }
            set { _skills = value; }
        }

        private System.Collections.Generic.List<int> _buffs = new System.Collections.Generic.List<int>();

        /// <summary>
        /// buffs uses the same unpacked layout as skills under tag 41, and an empty list writes
        /// nothing.
        /// </summary>
        [ProtoBuf.ProtoMember(41, Name = @"buffs", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> buffs
        {
            get { return _buffs; }
            set { _buffs = value; }
        }
        private int _level;

        /// <summary>
        /// This field is declared after tags 40 and 41 but carries tag 31, and tags, not
        /// declaration order, identify fields. It is optional with default 0 and is distinct from
        /// lv at tag 6, which is required.
        /// </summary>
        [ProtoBuf.ProtoMember(31, IsRequired = false, Name = @"level", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_reward_msg")]
    public class p_reward_msg : ProtoBuf.IExtensible
    {
        public p_reward_msg()
        {
        }

        private e_reward_type _reward_type;

        /// <summary>
        /// The reward type is required and always written. id and num are optional, with defaults 0
        /// and 1.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"reward_type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public e_reward_type reward_type
        {
            get { return _reward_type; }
            set { _reward_type = value; }
        }

        private long _id;

        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _num = 1;

        /// <summary>
        /// Uses the omit-when-1 pattern: a reward of quantity 1 sends only reward_type and, if it
        /// is non-zero, id.
        /// </summary>
        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_formation")]
    public class p_formation : ProtoBuf.IExtensible
    {
        public p_formation()
        {
        }

        private System.Collections.Generic.List<p_partner_pos> _partner_pos = new System.Collections.Generic.List<p_partner_pos>();

        /// <summary>
        /// Each position pair is written as its own length-delimited p_partner_pos entry. The list
        /// order on the wire matches the list order in memory.
        /// </summary>
        [ProtoBuf.ProtoMember(1, Name = @"partner_pos", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<p_partner_pos> partner_pos
        {
            get { return _partner_pos; }
            set { _partner_pos = value; }
        }

        private long _major_id;

        /// <summary>
        /// A major_id of 0 is not written and reads back as 0, so 0 doubles as "none".
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"major_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long major_id
        {
            get { return _major_id; }
            set { _major_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_partner_pos")]
    public class p_partner_pos : ProtoBuf.IExtensible
    {
        public p_partner_pos()
        {
        }

        private long _partner_unique_id;

        /// <summary>
        /// Both members are required, so each pair always writes its partner id and slot index,
        /// even when either is zero.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"partner_unique_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long partner_unique_id
        {
            get { return _partner_unique_id; }
            set { _partner_unique_id = value; }
        }

        private int _formation_pos;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"formation_pos", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int formation_pos
        {
            get { return _formation_pos; }
            set { _formation_pos = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_major_equip_skill")]
    public class p_major_equip_skill : ProtoBuf.IExtensible
    {
        public p_major_equip_skill()
        {
        }

        private int _pos = 1;

        /// <summary>
        /// pos defaults to 1 and is omitted when it is 1, while skill_id is always written.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"pos", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }

        private int _skill_id;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"skill_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"p_pet")]
    public class p_pet : ProtoBuf.IExtensible
    {
        public p_pet()
        {
        }

        /// <summary>
        /// Tags 3 and 4 are declared before tags 1 and 2. Wire identity follows the tag numbers, so
        /// this ordering does not affect compatibility. attr_list holds nested c_attr messages,
        /// each written length-prefixed under tag 3.
        /// </summary>
        private System.Collections.Generic.List<c_attr> _attr_list = new System.Collections.Generic.List<c_attr>();

        [ProtoBuf.ProtoMember(3, Name = @"attr_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<c_attr> attr_list
        {
            get { return _attr_list; }
            set { _attr_list = value; }
        }

        private System.Collections.Generic.List<int> _skill_id_list = new System.Collections.Generic.List<int>();

        /// <summary>
        /// skill_id_list is an unpacked repeated int: each id is written with its own key byte
        /// (0x20 for tag 4) followed by the varint value.
        /// </summary>
        [ProtoBuf.ProtoMember(4, Name = @"skill_id_list", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> skill_id_list
        {
            get { return _skill_id_list; }
            set { _skill_id_list = value; }
        }

        private long _id;

        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _pet_id;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pet_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public int pet_id
        {
            get { return _pet_id; }
            set { _pet_id = value; }
        }

        private int _lv = 1;

        /// <summary>
        /// lv starts at 1 and is omitted at 1, so a pet read without a level field reports level 1.
        /// exp defaults to 0 the same way.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"lv", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private int _exp;

        [ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"exp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"c_player_module_info")]
    public class c_player_module_info : ProtoBuf.IExtensible
    {
        public c_player_module_info()
        {
        }

        private long _player_id;

        /// <summary>
        /// player_id and nickname are always written, while the remaining fields are optional or
        /// repeated.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }

        private string _nickname;

        [ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nickname", DataFormat = ProtoBuf.DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }

        /// <summary>
        /// An empty head is not written, and a reader that finds no head gets string.Empty from the
        /// initializer, never null, so the field's value is never null after construction or
        /// reading.
        /// </summary>
        private string _head = string.Empty;

        [ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"head", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string head
        {
            get { return _head; }
            set { _head = value; }
        }

        private int _lv = 1;

        /// <summary>
        /// lv uses the omit-when-1 pattern, with the initializer and DefaultValue agreeing on 1.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"lv", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(1)]
        public int lv
        {
            get { return _lv; }
            set { _lv = value; }
        }

        private p_pet _pet_info;

        /// <summary>
        /// pet_info is optional nested data: null is not sent, and its absence on the wire leaves
        /// the field null after reading.
        /// </summary>
        [ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"pet_info", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public p_pet pet_info
        {
            get { return _pet_info; }
            set { _pet_info = value; }
        }

        private System.Collections.Generic.List<p_goods_info> _trump_list = new System.Collections.Generic.List<p_goods_info>();

        /// <summary>
        /// trump_list holds goods entries as an unpacked repeated message. It starts as an empty
        /// list and writes nothing when empty.
        /// </summary>
        [ProtoBuf.ProtoMember(6, Name = @"trump_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<p_goods_info> trump_list
        {
            get { return _trump_list; }
            set { _trump_list = value; }
        }

        private p_major _major_info;

        /// <summary>
        /// Tag 7 is skipped, so field 7 from a peer goes to the extension buffer. major_info is
        /// null when absent, like pet_info.
        /// </summary>
        [ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"major_info", DataFormat = ProtoBuf.DataFormat.Default)]
        [System.ComponentModel.DefaultValue(null)]
        public p_major major_info
        {
            get { return _major_info; }
            set { _major_info = value; }
        }

        private System.Collections.Generic.List<p_partner> _partner_list = new System.Collections.Generic.List<p_partner>();

        /// <summary>
        /// partner_list and partner_pos are independent lists. Nothing here keeps them in step:
        /// partner_pos pairs ids with slots using the same p_partner_pos type as p_formation.
        /// </summary>
        [ProtoBuf.ProtoMember(9, Name = @"partner_list", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<p_partner> partner_list
        {
            get { return _partner_list; }
            set { _partner_list = value; }
        }

        private System.Collections.Generic.List<p_partner_pos> _partner_pos = new System.Collections.Generic.List<p_partner_pos>();

        /// <summary>
        /// partner_pos is written as repeated length-prefixed entries under tag 10, and an empty
        /// list writes nothing.
        /// </summary>
        [ProtoBuf.ProtoMember(10, Name = @"partner_pos", DataFormat = ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<p_partner_pos> partner_pos
        {
            get { return _partner_pos; }
            set { _partner_pos = value; }
        }

        private ProtoBuf.IExtension extensionObject;

        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Uses the same lazy extension store as the other classes, returning null when nothing
            // has been stored and createIfMissing is false.
            return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

}

/*
 * Declares protobuf-net message contracts for a trial feature and a wonderland feature, each a
 * plain class whose properties map to numbered protobuf fields. Classes prefixed c2s_ and s2c_
 * come in pairs sharing a suffix, and p_ classes are nested records carried inside their lists or
 * fields. The attributes drive all serialization. Tag numbers fix each field's identity on the
 * wire, IsRequired and DefaultValue decide which values get written, and field initializers decide
 * what an absent field reads back as. Every class also implements IExtensible, so fields it does
 * not declare are kept rather than dropped.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
    /// <summary>
    /// Both members are optional. A reply carrying code ok and index 1 equals the defaults, so it
    /// encodes to zero bytes and still decodes to those two values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_shop_buy")]
    public class s2c_trial_shop_buy : IExtensible
    {
        /// <summary>
        /// The initializer must equal the DefaultValue below. protobuf-net skips writing a value
        /// equal to DefaultValue, and the reader then falls back to this initializer, so the two
        /// must agree for a value to survive the round trip unchanged.
        /// </summary>
        private e_code _code = e_code.ok;
        /// <summary>
        /// Tag 1 identifies this field on the wire, and the Name is only a label. Renaming a member
        /// is therefore harmless, but renumbering it breaks decoding by any peer built from the old
        /// numbers.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// The default here is 1, not 0. An index of 1 is omitted and restored from this
        /// initializer, while an index of 0 is written explicitly.
        /// </summary>
        private int _index = 1;
        [ProtoMember(2, IsRequired = false, Name = @"index", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValue(1)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }
        /// <summary>
        /// Holds fields read from the stream whose tag numbers this class does not declare, so they
        /// are written back out on re-serialization instead of being lost. It stays null until
        /// something asks for it.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Delegates to protobuf-net's helper. The helper creates the extension store through the
        /// ref field only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both members are required, so they are written even when zero. A request for trial 0 at
    /// position 0 still sends both fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_open_jiejie")]
    public class c2s_trial_open_jiejie : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply carrying code, event_index, add_score, a reward_list of p_trial_reward records,
    /// buff_id and mon_id_list. Optional scalars at their defaults are not encoded, and empty lists
    /// contribute nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_open_jiejie")]
    public class s2c_trial_open_jiejie : IExtensible
    {
        private e_code _code = e_code.ok;
        /// <summary>
        /// DefaultValueAttribute is the full name of the same attribute written as DefaultValue in
        /// s2c_trial_shop_buy, so the behaviour is identical.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Like index in s2c_trial_shop_buy, this starts at 1 to match DefaultValue(1). An
        /// event_index of 1 costs no bytes, while 0 is written.
        /// </summary>
        private int _event_index = 1;
        [ProtoMember(2, IsRequired = false, Name = @"event_index", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(1)]
        public int event_index
        {
            get { return _event_index; }
            set { _event_index = value; }
        }
        /// <summary>
        /// With no initializer the field starts at 0, matching DefaultValue(0). An add_score of 0
        /// is not sent and reads back as 0.
        /// </summary>
        private int _add_score;
        [ProtoMember(3, IsRequired = false, Name = @"add_score", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int add_score
        {
            get { return _add_score; }
            set { _add_score = value; }
        }
        /// <summary>
        /// Starts as an empty list, so a message with no reward entries decodes to an empty list.
        /// While decoding, protobuf-net appends each p_trial_reward it reads to the list already
        /// present.
        /// </summary>
        private List<p_trial_reward> _reward_list = new List<p_trial_reward>();
        /// <summary>
        /// A repeated field of sub-messages. DataFormat.Default writes each p_trial_reward as its
        /// own length-prefixed message under tag 4, in list order.
        /// </summary>
        [ProtoMember(4, Name = @"reward_list", DataFormat = DataFormat.Default)]
        public List<p_trial_reward> reward_list
        {
            get { return _reward_list; }
            set { _reward_list = value; }
        }

        private int _buff_id;
        [ProtoMember(5, IsRequired = false, Name = @"buff_id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }
        /// <summary>
        /// Packed encoding is not requested, so each id becomes its own tag-6 varint pair. The ids
        /// 5, 7 and 9 encode as three pairs of one key byte plus one value byte, six bytes in all.
        /// </summary>
        private List<int> _mon_id_list = new List<int>();
        [ProtoMember(6, Name = @"mon_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<int> mon_id_list
        {
            get { return _mon_id_list; }
            set { _mon_id_list = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// trial_id and pos are required, while the partner list is repeated. An empty list writes
    /// nothing for tag 3, so the smallest request holds only the two required fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_battle")]
    public class c2s_trial_battle : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// TwosComplement makes each long id a plain varint. Small non-negative ids take few bytes,
        /// and negative ones take the full ten.
        /// </summary>
        private List<long> _partner_unique_id_list = new List<long>();
        [ProtoMember(3, Name = @"partner_unique_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<long> partner_unique_id_list
        {
            get { return _partner_unique_id_list; }
            set { _partner_unique_id_list = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags run 1 to 4, with code at tag 1 though it is declared last. protobuf-net matches fields
    /// by tag number, so the order of members in source has no effect on the encoding.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_battle")]
    public class s2c_trial_battle : IExtensible
    {
        private int _trial_id;
        [ProtoMember(2, IsRequired = false, Name=@"trial_id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private int _pos;
        [ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private int _buff_id;
        [ProtoMember(4, IsRequired = false, Name=@"buff_id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }

        /// <summary>
        /// The property appears before its backing field _code, which C# permits. The field
        /// initializer still runs at construction, so code starts as ok.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private e_code _code = e_code.ok;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only a required trial_id. It is always encoded, so even trial 0 yields a two-byte message:
    /// the tag key byte, then the value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_exit")]
    public class c2s_trial_exit : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name=@"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only a code. When the code is ok the encoded message is empty, and decoding an empty buffer
    /// gives a new instance with code ok.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_exit")]
    public class s2c_trial_exit : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private e_code _code = e_code.ok;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The same shape as c2s_trial_exit. The bytes carry only tag numbers and values, not the type,
    /// so the receiver must already know which contract to decode them with.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_reward")]
    public class c2s_trial_reward : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name=@"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reply with two scalar scores at tags 1 and 4 and two repeated fields at tags 2 and 3. Each
    /// score defaults to 0 and each list starts empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_reward")]
    public class s2c_trial_reward : IExtensible
    {
        /// <summary>
        /// A score of 0 matches DefaultValue(0), so it is omitted and reads back as 0 from the
        /// uninitialized field.
        /// </summary>
        private int _score;
        [ProtoMember(1, IsRequired = false, Name=@"score", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        /// <summary>
        /// Reuses p_trial_reward, the record type also listed in s2c_trial_open_jiejie. Entries are
        /// appended in wire order during decoding.
        /// </summary>
        private List<p_trial_reward> _reward_list = new List<p_trial_reward>();
        [ProtoMember(2, Name=@"reward_list", DataFormat = DataFormat.Default)]
        public List<p_trial_reward> reward_list
        {
            get { return _reward_list; }
            set { _reward_list = value; }
        }

        /// <summary>
        /// Repeated ints under tag 3, one key-value pair per id because packing is not requested.
        /// </summary>
        private List<int> _buff_id_list = new List<int>();
        [ProtoMember(3, Name=@"buff_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<int> buff_id_list
        {
            get { return _buff_id_list; }
            set { _buff_id_list = value; }
        }

        /// <summary>
        /// Tag 4 follows the two lists, but the field order on the wire comes from the tag number,
        /// not from this position in the class.
        /// </summary>
        private int _score_explore;
        [ProtoMember(4, IsRequired = false, Name=@"score_explore", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int score_explore
        {
            get { return _score_explore; }
            set { _score_explore = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Nested record used in reward lists. reward_id is required, and num is optional with a
    /// default of 1, so an entry for a single unit carries only its reward_id field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"p_trial_reward")]
    public class p_trial_reward : IExtensible
    {
        private int _reward_id;
        [ProtoMember(1, IsRequired = true, Name=@"reward_id", DataFormat = DataFormat.TwosComplement)]
        public int reward_id
        {
            get { return _reward_id; }
            set { _reward_id = value; }
        }
        /// <summary>
        /// Because num starts at 1 to match DefaultValue(1), an entry with num 1 omits tag 2 and
        /// the reader restores 1. A num of 0 is written explicitly.
        /// </summary>
        private int _num = 1;
        [ProtoMember(2, IsRequired = false, Name=@"num", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(1)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both members are required and always written. trial_id is a 32-bit int, while id is a 64-bit
    /// long encoded as a varint.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_use_recover")]
    public class c2s_trial_use_recover : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name=@"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private long _id;
        [ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"s2c_trial_use_recover")]
    public class s2c_trial_use_recover : IExtensible
    {
        /// <summary>
        /// Tags 2 and 3 are declared before tag 1, which has no effect on encoding. 0L gives the
        /// attribute a long value to match the long property.
        /// </summary>
        private long _id;
        [ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0L)]
        public long id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// new_hp defaults to 0, so a value of 0 is not sent and reads back as 0.
        /// </summary>
        private int _new_hp;
        [ProtoMember(3, IsRequired = false, Name=@"new_hp", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int new_hp
        {
            get { return _new_hp; }
            set { _new_hp = value; }
        }

        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private e_code _code = e_code.ok;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// formation is a required nested message. It is written with DataFormat.Default as a
    /// length-prefixed sub-message whose layout comes from p_formation's own contract.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_trial_camp_battle")]
    public class c2s_trial_camp_battle : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name=@"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private p_formation _formation;
        [ProtoMember(3, IsRequired = true, Name=@"formation", DataFormat = DataFormat.Default)]
        public p_formation formation
        {
            get { return _formation; }
            set { _formation = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only a code. An ok reply encodes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_camp_battle")]
    public class s2c_trial_camp_battle : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private e_code _code = e_code.ok;

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// trial_id and pos are required and always written. result and buff_id are optional and
    /// omitted at their defaults of 1 and 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_battle_result")]
    public class s2c_trial_battle_result : IExtensible
    {
        private int _trial_id;
        [ProtoMember(1, IsRequired = true, Name=@"trial_id", DataFormat = DataFormat.TwosComplement)]
        public int trial_id
        {
            get { return _trial_id; }
            set { _trial_id = value; }
        }
        private int _pos;
        [ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = DataFormat.TwosComplement)]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// A result of 1 is not written and reads back as 1 from this initializer. Any other value,
        /// including 0, is written.
        /// </summary>
        private int _result = 1;
        [ProtoMember(3, IsRequired = false, Name=@"result", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(1)]
        public int result
        {
            get { return _result; }
            set { _result = value; }
        }
        private int _buff_id;
        [ProtoMember(4, IsRequired = false, Name=@"buff_id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single repeated field of p_trial_hp sub-messages. An empty hp_list encodes to an empty
    /// message and decodes back to an empty list.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_trial_refresh_hp")]
    public class s2c_trial_refresh_hp : IExtensible
    {
        private List<p_trial_hp> _hp_list = new List<p_trial_hp>();
        [ProtoMember(1, Name=@"hp_list", DataFormat = DataFormat.Default)]
        public List<p_trial_hp> hp_list
        {
            get { return _hp_list; }
            set { _hp_list = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Tags 1 and 3 are required, and tag 2 between them is a repeated list of longs. The required
    /// pair is always written, even when the partner list is empty.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_wonderland_register")]
    public class c2s_wonderland_register : IExtensible
    {
        private int _wonderland_id;
        [ProtoMember(1, IsRequired = true, Name = @"wonderland_id", DataFormat = DataFormat.TwosComplement)]
        public int wonderland_id
        {
            get { return _wonderland_id; }
            set { _wonderland_id = value; }
        }
        private List<long> _partner_unique_id_list = new List<long>();
        [ProtoMember(2, Name = @"partner_unique_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<long> partner_unique_id_list
        {
            get { return _partner_unique_id_list; }
            set { _partner_unique_id_list = value; }
        }

        private int _major_id;
        [ProtoMember(3, IsRequired = true, Name=@"major_id", DataFormat = DataFormat.TwosComplement)]
        public int major_id
        {
            get { return _major_id; }
            set { _major_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// pass_reward here defaults to 0, while in p_wonderland it defaults to 1. An absent
    /// pass_reward therefore reads as 0 in this reply but as 1 in a p_wonderland record.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_wonderland_register")]
    public class s2c_wonderland_register : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Repeated ints under tag 2. The list starts empty and is filled in wire order while
        /// decoding.
        /// </summary>
        private List<int> _opened_boxes = new List<int>();
        [ProtoMember(2, Name=@"opened_boxes", DataFormat = DataFormat.TwosComplement)]
        public List<int> opened_boxes
        {
            get { return _opened_boxes; }
            set { _opened_boxes = value; }
        }

        private int _pass_reward;
        [ProtoMember(3, IsRequired = false, Name=@"pass_reward", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int pass_reward
        {
            get { return _pass_reward; }
            set { _pass_reward = value; }
        }
        /// <summary>
        /// The backing field for code sits after the other members. Its initializer still sets ok
        /// at construction, matching DefaultValueAttribute(e_code.ok) on tag 1.
        /// </summary>
        private e_code _code = e_code.ok;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only a required wonderland_id, always written even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_wonderland_pass")]
    public class c2s_wonderland_pass : IExtensible
    {
        private int _wonderland_id;
        [ProtoMember(1, IsRequired = true, Name=@"wonderland_id", DataFormat = DataFormat.TwosComplement)]
        public int wonderland_id
        {
            get { return _wonderland_id; }
            set { _wonderland_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both members are optional. A reply with code ok and wonderland_id 0 encodes to zero bytes
    /// and decodes back to those values.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_wonderland_pass")]
    public class s2c_wonderland_pass : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private int _wonderland_id;
        [ProtoMember(2, IsRequired = false, Name=@"wonderland_id", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(0)]
        public int wonderland_id
        {
            get { return _wonderland_id; }
            set { _wonderland_id = value; }
        }
        private e_code _code = e_code.ok;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Both ids are required. A request for wonderland 0, box 0 still writes both fields, four
    /// bytes in all.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_wonderland_open_box")]
    public class c2s_wonderland_open_box : IExtensible
    {
        private int _wonderland_id;
        [ProtoMember(1, IsRequired = true, Name=@"wonderland_id", DataFormat = DataFormat.TwosComplement)]
        public int wonderland_id
        {
            get { return _wonderland_id; }
            set { _wonderland_id = value; }
        }
        private int _box_id;
        [ProtoMember(2, IsRequired = true, Name=@"box_id", DataFormat = DataFormat.TwosComplement)]
        public int box_id
        {
            get { return _box_id; }
            set { _box_id = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only a code. An ok reply encodes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_wonderland_open_box")]
    public class s2c_wonderland_open_box : IExtensible
    {
        [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        private e_code _code = e_code.ok;
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// No declared fields, so any instance encodes to zero bytes. Fields received under any tag are
    /// held in extensionObject.
    /// </summary>
    [Serializable, ProtoContract(Name = @"c2s_get_wonderland_list")]
    public class c2s_get_wonderland_list : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single repeated field of p_wonderland records. Each record is written as a length-prefixed
    /// sub-message under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"s2c_get_wonderland_list")]
    public class s2c_get_wonderland_list : IExtensible
    {
        private List<p_wonderland> _wonderland_list = new List<p_wonderland>();
        [ProtoMember(1, Name=@"wonderland_list", DataFormat = DataFormat.Default)]
        public List<p_wonderland> wonderland_list
        {
            get { return _wonderland_list; }
            set { _wonderland_list = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Nested per-wonderland record. wonderland_id is required, opened_boxes is repeated, and
    /// pass_reward is optional with default 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"p_wonderland")]
    public class p_wonderland : IExtensible
    {
        private int _wonderland_id;
        [ProtoMember(1, IsRequired = true, Name=@"wonderland_id", DataFormat = DataFormat.TwosComplement)]
        public int wonderland_id
        {
            get { return _wonderland_id; }
            set { _wonderland_id = value; }
        }
        /// <summary>
        /// Starts empty, so a record with no opened boxes decodes to an empty list. The reader
        /// appends ids to it in wire order.
        /// </summary>
        private List<int> _opened_boxes = new List<int>();
        [ProtoMember(2, Name=@"opened_boxes", DataFormat = DataFormat.TwosComplement)]
        public List<int> opened_boxes
        {
            get { return _opened_boxes; }
            set { _opened_boxes = value; }
        }

        /// <summary>
        /// Starts at 1 to match DefaultValue(1). A pass_reward of 1 is omitted and restored on
        /// read, while 0 is written explicitly.
        /// </summary>
        private int _pass_reward = 1;
        [ProtoMember(3, IsRequired = false, Name=@"pass_reward", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValueAttribute(1)]
        public int pass_reward
        {
            get { return _pass_reward; }
            set { _pass_reward = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}

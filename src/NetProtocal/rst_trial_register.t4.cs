/*
 * Defines the protobuf-net message contracts for a team tower trial, marked [Serializable] as well
 * so they also fit .NET binary serialization. The c2s_ and s2c_ classes mostly pair up by name
 * suffix (reconnect, next_floor, open_box, buji, jiachi, jiachi_select, shop_list).
 * s2c_trial_register and s2c_trial_reconnect have the same reply shape, while c2s_check_in_trial
 * and c2s_trial_shop_buy appear here only as requests. Most requests name their target by trial_id
 * and often pos, and replies start with an e_code. The p_ types are nested records carried inside
 * them: p_trial_event_info may hold a p_kill_mon_detail, which holds p_mon_batch lists. Each
 * optional scalar pairs a DefaultValue with a matching field initializer, so a value equal to that
 * default is left off the wire and the reader restores it from the initializer.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    //组队爬塔 - 尝试登入
    [Serializable, ProtoContract(Name = @"s2c_trial_register")]
	public class s2c_trial_register : IExtensible
	{
		/// <summary>
		/// Constructing the message through this parameterless constructor runs the field
		/// initializers below, so those initial values are what a reader keeps for any member the
		/// received bytes do not contain.
		/// </summary>
		public s2c_trial_register() {}
		
		private int _major_id;
		/// <summary>
		/// This initializer has to stay equal to the DefaultValue on code: protobuf-net does not
		/// write a value equal to its DefaultValue, and the reader keeps what the initializer set,
		/// so a reply carrying e_code.ok has no tag 1 yet reads back as ok.
		/// </summary>
		private e_code _code = e_code.ok;
		/// <summary>
		/// Repeated members start as empty lists; on reading, each received element is added to the
		/// list created here, and an empty list writes nothing, so the receiver gets an empty list
		/// rather than null.
		/// </summary>
		private List<long> _partner_unique_id_list = new List<long>();
		private List<p_trial_event_info> _event_list = new List<p_trial_event_info>();
		/// <summary>
		/// Tag numbers, not declaration order or property names, identify members on the wire; code
		/// is tag 1 although _major_id is declared first, and changing a number breaks agreement
		/// with the peer that reads or writes this message.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		/// <summary>
		/// No IsPacked is set, so each long is written as its own tag 2 entry holding a varint;
		/// with TwosComplement a negative id costs ten bytes.
		/// </summary>
		[ProtoMember(2, Name = @"partner_unique_id_list", DataFormat = DataFormat.TwosComplement)]
		public List<long> partner_unique_id_list
		{
			get { return _partner_unique_id_list; }
			set { _partner_unique_id_list = value; }
		}
		/// <summary>
		/// DataFormat.Default on a list of contract types writes each p_trial_event_info as a
		/// separate length-prefixed nested message under tag 3.
		/// </summary>
		[ProtoMember(3, Name = @"event_list", DataFormat = DataFormat.Default)]
		public List<p_trial_event_info> event_list
		{
			get { return _event_list; }
			set { _event_list = value; }
		}
		/// <summary>
		/// _major_id has no initializer, so it starts at 0, which matches DefaultValue(0): a
		/// major_id of 0 is omitted and still reads back as 0.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = @"major_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int major_id
		{
			get { return _major_id; }
			set { _major_id = value; }
		}
		/// <summary>
		/// Stores fields whose tag numbers this contract does not declare, so a message read and
		/// written again passes them on; it stays null until something asks for it to be created.
		/// </summary>
		private IExtension extensionObject;

		/// <summary>
		/// Extensible.GetExtensionObject creates the store on first use only when createIfMissing
		/// is true; otherwise it returns the current field, which can still be null.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_reconnect")]
	public class c2s_trial_reconnect : IExtensible
	{
		public c2s_trial_reconnect() {}
		
		private int _trial_id;
		/// <summary>
		/// IsRequired = true makes protobuf-net write trial_id even when it is 0, so the value is
		/// always explicitly present on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_reconnect")]
	public class s2c_trial_reconnect : IExtensible
	{
		public s2c_trial_reconnect() {}
		
		private int _major_id;
		private e_code _code = e_code.ok;
		private List<p_trial_event_info> _event_list = new List<p_trial_event_info>();
		/// <summary>
		/// Each p_trial_hp entry pairs a long id with its max_hp and hp, written as a nested
		/// message under tag 3.
		/// </summary>
		private List<p_trial_hp> _hp_list = new List<p_trial_hp>();
		/// <summary>
		/// Starts at 1 to match DefaultValue(1): a reply for floor 1 omits tag 4 and reads back as
		/// 1, while a floor of 0 differs from the default and is written out.
		/// </summary>
		private int _floor = (int)1;
		private List<long> _partner_unique_id_list = new List<long>();
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		/// <summary>
		/// This reply carries the same kinds of data as s2c_trial_register but under its own tags
		/// (event_list 2 here, 3 there; partner_unique_id_list 5 here, 2 there), so code that
		/// builds or reads both must map them by property, not by number.
		/// </summary>
		[ProtoMember(2, Name = @"event_list", DataFormat = DataFormat.Default)]
		public List<p_trial_event_info> event_list
		{
			get { return _event_list; }
			set { _event_list = value; }
		}
		[ProtoMember(3, Name = @"hp_list", DataFormat = DataFormat.Default)]
		public List<p_trial_hp> hp_list
		{
			get { return _hp_list; }
			set { _hp_list = value; }
		}
		[ProtoMember(4, IsRequired = false, Name = @"floor", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(1)]
		public int floor
		{
			get { return _floor; }
			set { _floor = value; }
		}
		[ProtoMember(5, Name = @"partner_unique_id_list", DataFormat = DataFormat.TwosComplement)]
		public List<long> partner_unique_id_list
		{
			get { return _partner_unique_id_list; }
			set { _partner_unique_id_list = value; }
		}
		[ProtoMember(6, IsRequired = false, Name = @"major_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int major_id
		{
			get { return _major_id; }
			set { _major_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"p_trial_hp")]
	public class p_trial_hp : IExtensible
	{
		public p_trial_hp() {}
		
		private long _id;
		private int _max_hp;
		private int _hp;
		/// <summary>
		/// id and max_hp are required and always written, even as 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public long id
		{
			get { return _id; }
			set { _id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"max_hp", DataFormat = DataFormat.TwosComplement)]
		public int max_hp
		{
			get { return _max_hp; }
			set { _max_hp = value; }
		}
		/// <summary>
		/// hp is optional with default 0: a record with hp 0 puts only tags 1 and 2 on the wire and
		/// reads back hp as 0 from the uninitialised field.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int hp
		{
			get { return _hp; }
			set { _hp = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_check_in_trial")]
	public class c2s_check_in_trial : IExtensible
	{
		public c2s_check_in_trial() {}
		
		private int _in_trial;
		/// <summary>
		/// in_trial is a required int, so even a value of 0 is written out.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"in_trial", DataFormat = DataFormat.TwosComplement)]
		public int in_trial
		{
			get { return _in_trial; }
			set { _in_trial = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_next_floor")]
	public class c2s_trial_next_floor : IExtensible
	{
		public c2s_trial_next_floor() {}
		
		private int _trial_id;
		/// <summary>
		/// The initializer 2 matches DefaultValue(2): a request for floor 2 omits tag 2 and the
		/// reader restores 2 from here, while floor 3 is written. If the two were changed apart, an
		/// omitted value would read back as the initializer, not the declared default.
		/// </summary>
		private int _floor = (int)2;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"floor", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(2)]
		public int floor
		{
			get { return _floor; }
			set { _floor = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_next_floor")]
	public class s2c_trial_next_floor : IExtensible
	{
		public s2c_trial_next_floor() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// The same pairing as the request: a reply for floor 2 carries no tag 2 and the reader's
		/// initializer supplies 2.
		/// </summary>
		private int _floor = (int)2;
		private List<p_trial_event_info> _event_list = new List<p_trial_event_info>();
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"floor", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(2)]
		public int floor
		{
			get { return _floor; }
			set { _floor = value; }
		}
		[ProtoMember(3, Name = @"event_list", DataFormat = DataFormat.Default)]
		public List<p_trial_event_info> event_list
		{
			get { return _event_list; }
			set { _event_list = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"p_trial_event_info")]
	public class p_trial_event_info : IExtensible
	{
		public p_trial_event_info() {}
		
		/// <summary>
		/// pos and event_type are required and always written; the three members after them are
		/// optional.
		/// </summary>
		private int _pos;
		private e_trail_event_type _event_type;
		/// <summary>
		/// Null is both the initializer and the DefaultValue, so when tag 3 is absent kill_mon_list
		/// reads back as null and callers need to check before walking its batches.
		/// </summary>
		private p_kill_mon_detail _kill_mon_list = null;
		/// <summary>
		/// is_finish and is_reward default to 0: a 0 is omitted and read back as 0, while any other
		/// value is written.
		/// </summary>
		private int _is_finish = (int)0;
		private int _is_reward = (int)0;
		[ProtoMember(1, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"event_type", DataFormat = DataFormat.TwosComplement)]
		public e_trail_event_type event_type
		{
			get { return _event_type; }
			set { _event_type = value; }
		}
		/// <summary>
		/// The single p_kill_mon_detail is written as a nested length-prefixed message; nothing is
		/// written for tag 3 while it is null.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = @"kill_mon_list", DataFormat = DataFormat.Default)]
		[DefaultValue(null)]
		public p_kill_mon_detail kill_mon_list
		{
			get { return _kill_mon_list; }
			set { _kill_mon_list = value; }
		}
		[ProtoMember(4, IsRequired = false, Name = @"is_finish", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int is_finish
		{
			get { return _is_finish; }
			set { _is_finish = value; }
		}
		[ProtoMember(5, IsRequired = false, Name = @"is_reward", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int is_reward
		{
			get { return _is_reward; }
			set { _is_reward = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"p_kill_mon_detail")]
	public class p_kill_mon_detail : IExtensible
	{
		public p_kill_mon_detail() {}
		
		/// <summary>
		/// box_id starts at 1 to match DefaultValue(1), so 1 is omitted on the wire and 0 would be
		/// written explicitly.
		/// </summary>
		private int _box_id = (int)1;
		/// <summary>
		/// Each p_mon_batch carries its own mon_id_list, giving two levels of repeated data below
		/// p_kill_mon_detail.
		/// </summary>
		private List<p_mon_batch> _batch_list = new List<p_mon_batch>();
		/// <summary>
		/// difficulty_id also defaults to 1 and follows the same omit-when-equal rule as box_id.
		/// </summary>
		private int _difficulty_id = (int)1;
		/// <summary>
		/// is_seal defaults to 0; only a non-zero value reaches the wire.
		/// </summary>
		private int _is_seal = (int)0;
		[ProtoMember(1, IsRequired = false, Name = @"box_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(1)]
		public int box_id
		{
			get { return _box_id; }
			set { _box_id = value; }
		}
		[ProtoMember(2, Name = @"batch_list", DataFormat = DataFormat.Default)]
		public List<p_mon_batch> batch_list
		{
			get { return _batch_list; }
			set { _batch_list = value; }
		}
		[ProtoMember(3, IsRequired = false, Name = @"difficulty_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(1)]
		public int difficulty_id
		{
			get { return _difficulty_id; }
			set { _difficulty_id = value; }
		}
		[ProtoMember(4, IsRequired = false, Name = @"is_seal", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int is_seal
		{
			get { return _is_seal; }
			set { _is_seal = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"p_mon_batch")]
	public class p_mon_batch : IExtensible
	{
		public p_mon_batch() {}
		
		/// <summary>
		/// batch_id defaults to 1: a batch numbered 1 omits tag 1 and the reader restores 1 from
		/// this initializer.
		/// </summary>
		private int _batch_id = (int)1;
		private List<int> _mon_id_list = new List<int>();
		[ProtoMember(1, IsRequired = false, Name = @"batch_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(1)]
		public int batch_id
		{
			get { return _batch_id; }
			set { _batch_id = value; }
		}
		/// <summary>
		/// Unpacked repeated ints: each monster id is a separate tag 2 varint entry, appended in
		/// order to the reader's list.
		/// </summary>
		[ProtoMember(2, Name = @"mon_id_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> mon_id_list
		{
			get { return _mon_id_list; }
			set { _mon_id_list = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_open_box")]
	public class c2s_trial_open_box : IExtensible
	{
		public c2s_trial_open_box() {}
		
		private int _trial_id;
		private int _pos;
		/// <summary>
		/// use_seal defaults to 0, so a request that leaves it at 0 carries only trial_id and pos.
		/// </summary>
		private int _use_seal = (int)0;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[ProtoMember(3, IsRequired = false, Name = @"use_seal", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int use_seal
		{
			get { return _use_seal; }
			set { _use_seal = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_open_box")]
	public class s2c_trial_open_box : IExtensible
	{
		public s2c_trial_open_box() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// add_score defaults to 0 and is omitted when 0; a negative score would be written as a
		/// ten-byte varint because of TwosComplement.
		/// </summary>
		private int _add_score = (int)0;
		/// <summary>
		/// reward_list holds p_trial_reward entries, each written as a nested message under tag 3;
		/// an empty list reads back empty, not null.
		/// </summary>
		private List<p_trial_reward> _reward_list = new List<p_trial_reward>();
		/// <summary>
		/// is_seal in the reply uses the same 0 default as the request's use_seal, so only a
		/// non-zero value is sent.
		/// </summary>
		private int _is_seal = (int)0;
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"add_score", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int add_score
		{
			get { return _add_score; }
			set { _add_score = value; }
		}
		[ProtoMember(3, Name = @"reward_list", DataFormat = DataFormat.Default)]
		public List<p_trial_reward> reward_list
		{
			get { return _reward_list; }
			set { _reward_list = value; }
		}
		[ProtoMember(4, IsRequired = false, Name = @"is_seal", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int is_seal
		{
			get { return _is_seal; }
			set { _is_seal = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_buji")]
	public class c2s_trial_buji : IExtensible
	{
		public c2s_trial_buji() {}
		
		private int _trial_id;
		private int _pos;
		/// <summary>
		/// Both members are required, so trial_id and pos are always written even when 0;
		/// c2s_trial_jiachi and c2s_trial_shop_list carry the same two members under the same tags.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_buji")]
	public class s2c_trial_buji : IExtensible
	{
		public s2c_trial_buji() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// Starts empty; when the reply has no tag 2 entries the reader keeps this empty list.
		/// </summary>
		private List<p_trial_reward> _reward_list = new List<p_trial_reward>();
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, Name = @"reward_list", DataFormat = DataFormat.Default)]
		public List<p_trial_reward> reward_list
		{
			get { return _reward_list; }
			set { _reward_list = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_jiachi")]
	public class c2s_trial_jiachi : IExtensible
	{
		public c2s_trial_jiachi() {}
		
		private int _trial_id;
		private int _pos;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_jiachi")]
	public class s2c_trial_jiachi : IExtensible
	{
		public s2c_trial_jiachi() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// buff_id_list is written as unpacked varint entries under tag 2, one per id, and keeps
		/// the order it was filled in.
		/// </summary>
		private List<int> _buff_id_list = new List<int>();
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, Name = @"buff_id_list", DataFormat = DataFormat.TwosComplement)]
		public List<int> buff_id_list
		{
			get { return _buff_id_list; }
			set { _buff_id_list = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_jiachi_select")]
	public class c2s_trial_jiachi_select : IExtensible
	{
		public c2s_trial_jiachi_select() {}
		
		private int _trial_id;
		private int _pos;
		/// <summary>
		/// buff_id is required in the request, so it is written even when 0, unlike the reply's
		/// buff_id, which is left out at 0.
		/// </summary>
		private int _buff_id;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"buff_id", DataFormat = DataFormat.TwosComplement)]
		public int buff_id
		{
			get { return _buff_id; }
			set { _buff_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_jiachi_select")]
	public class s2c_trial_jiachi_select : IExtensible
	{
		public s2c_trial_jiachi_select() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// Defaults to 0 with DefaultValue(0): a reply carrying buff_id 0 has no tag 2 and reads
		/// back 0.
		/// </summary>
		private int _buff_id = (int)0;
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, IsRequired = false, Name = @"buff_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int buff_id
		{
			get { return _buff_id; }
			set { _buff_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_shop_list")]
	public class c2s_trial_shop_list : IExtensible
	{
		public c2s_trial_shop_list() {}
		
		private int _trial_id;
		private int _pos;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"s2c_trial_shop_list")]
	public class s2c_trial_shop_list : IExtensible
	{
		public s2c_trial_shop_list() {}
		
		private e_code _code = e_code.ok;
		/// <summary>
		/// Each p_trial_shop is written as a nested message under tag 2; the list starts empty so
		/// an absent tag leaves it empty.
		/// </summary>
		private List<p_trial_shop> _shop_list = new List<p_trial_shop>();
		[ProtoMember(1, IsRequired = false, Name = @"code", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(e_code.ok)]
		public e_code code
		{
			get { return _code; }
			set { _code = value; }
		}
		[ProtoMember(2, Name = @"shop_list", DataFormat = DataFormat.Default)]
		public List<p_trial_shop> shop_list
		{
			get { return _shop_list; }
			set { _shop_list = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"p_trial_shop")]
	public class p_trial_shop : IExtensible
	{
		public p_trial_shop() {}
		
		/// <summary>
		/// index and id are required and always written; is_buy and reward_id are optional and left
		/// out when 0.
		/// </summary>
		private int _index;
		private int _id;
		private int _is_buy = (int)0;
		private int _reward_id = (int)0;
		[ProtoMember(1, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return _id; }
			set { _id = value; }
		}
		[ProtoMember(3, IsRequired = false, Name = @"is_buy", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int is_buy
		{
			get { return _is_buy; }
			set { _is_buy = value; }
		}
		[ProtoMember(4, IsRequired = false, Name = @"reward_id", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(0)]
		public int reward_id
		{
			get { return _reward_id; }
			set { _reward_id = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

    [Serializable, ProtoContract(Name = @"c2s_trial_shop_buy")]
	public class c2s_trial_shop_buy : IExtensible
	{
		public c2s_trial_shop_buy() {}
		
		private int _trial_id;
		private int _pos;
		/// <summary>
		/// index is required here, so selecting index 0 still writes tag 3 explicitly.
		/// </summary>
		private int _index;
		[ProtoMember(1, IsRequired = true, Name = @"trial_id", DataFormat = DataFormat.TwosComplement)]
		public int trial_id
		{
			get { return _trial_id; }
			set { _trial_id = value; }
		}
		[ProtoMember(2, IsRequired = true, Name = @"pos", DataFormat = DataFormat.TwosComplement)]
		public int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[ProtoMember(3, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}
}

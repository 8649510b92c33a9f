/*
 * Declares protobuf-net message contracts. Each class only holds data: ProtoMember tags map its
 * public properties to protobuf fields, and it implements IExtensible so fields it does not
 * declare survive a decode and re-encode. The types come in c2s_ and s2c_ pairs for nickname
 * checks, friend applications, deletions and donations, goods listing, selling and use, trump
 * level and equipment, and system activity updates, plus p_ records nested in lists. None of the
 * classes has logic of its own. The serializer reads the attributes, so the tag numbers, data
 * formats and default values here are the wire contract that both ends must share.
 */
using System;

using System.Collections.Generic;

using ProtoBuf;

using System.ComponentModel;



namespace NetProtocal
{
    
    
    /// <summary>
    /// Holds one required nickname string at tag 1. c2s_friend_apply below has the identical
    /// layout, so both encode the same nickname to the same bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="c2s_check_nickname_exists")]
    public class c2s_check_nickname_exists : IExtensible
    {
        
        private string _nickname;
        /// <summary>
        /// Backing store for IExtensible. It starts null and is created by
        /// Extensible.GetExtensionObject only when createIfMissing is true. While decoding,
        /// protobuf-net puts fields with undeclared tags here so they are written back on the next
        /// encode.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Tag 1 is a length-delimited UTF-8 string. IsRequired makes the serializer emit it rather
        /// than skip it as a default. Changing the tag number breaks decoding by any peer built
        /// from the same contract.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="nickname", DataFormat = DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        /// <summary>
        /// Explicit IExtensible implementation that protobuf-net calls, not application code. The
        /// ref argument lets the helper store a newly created extension in the field, so later
        /// calls get the same object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_check_nickname_exists")]
    public class s2c_check_nickname_exists : IExtensible
    {
        
        private IExtension extensionObject;
        
        /// <summary>
        /// The initializer equals the DefaultValue below. When code is ok the field is left off the
        /// wire, and a decoder that finds no tag 1 keeps this initializer, so both sides still read
        /// ok. Changing only one of the two would make an omitted code decode as a different value.
        /// </summary>
        private e_code _code = e_code.ok;
        /// <summary>
        /// TwosComplement writes the enum's numeric value as a plain varint. A message whose code
        /// is ok therefore encodes to zero bytes unless it carries extension data.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        /// <summary>
        /// Same explicit extension hook as on the request type. The other classes in this file
        /// repeat it with their own extensionObject field.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// One required nickname at tag 1, with the same encoding rules as c2s_check_nickname_exists.
    /// </summary>
    [Serializable, ProtoContract(Name="c2s_friend_apply")]
    public class c2s_friend_apply : IExtensible
    {
        
        private string _nickname;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name="nickname", DataFormat = DataFormat.Default)]
        public string nickname
        {
            get { return _nickname; }
            set { _nickname = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Response with a single optional code. It follows the same ok-default rule as
    /// s2c_check_nickname_exists, as do the other code-only s2c_ types below.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_friend_apply")]
    public class s2c_friend_apply : IExtensible
    {
        
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Has no fields of its own, so it encodes to an empty payload. Protobuf puts no type name on
    /// the wire, so the receiver must tell this message apart by means outside the payload.
    /// </summary>
    [Serializable, ProtoContract(Name="c2s_get_friend_apply_list")]
    public class c2s_get_friend_apply_list : IExtensible
    {
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_get_friend_apply_list")]
    public class s2c_get_friend_apply_list : IExtensible
    {
        
        private IExtension extensionObject;
        
        /// <summary>
        /// Repeated field. The list starts empty so the decoder can append each p_friend it reads.
        /// An empty list writes nothing, and a peer that receives no tag 1 keeps this empty list.
        /// </summary>
        private List<p_friend> _apply_list = new List<p_friend>();
        /// <summary>
        /// For a message element type, DataFormat.Default writes each p_friend as its own
        /// length-delimited entry under tag 1.
        /// </summary>
        [ProtoMember(1, Name="apply_list", DataFormat = DataFormat.Default)]
        public List<p_friend> apply_list
        {
            get { return _apply_list; }
            set { _apply_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_friend_apply_agree_reply")]
    public class c2s_friend_apply_agree_reply : IExtensible
    {
        
        private IExtension extensionObject;

        
        /// <summary>
        /// Declared with tag 2, and decoders match by that number, not by position in the class.
        /// The list is not packed, so each id is a separate key and varint: ids 5 and 7 encode as
        /// 0x10 0x05 0x10 0x07.
        /// </summary>
        private List<long> _apply_id_list = new List<long>();
        [ProtoMember(2, Name="apply_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<long> apply_id_list
        {
            get { return _apply_id_list; }
            set { _apply_id_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Response with one repeated list at tag 2. An empty reply_list encodes to zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_friend_apply_agree_reply")]
    public class s2c_friend_apply_agree_reply : IExtensible
    {
        
        private IExtension extensionObject;

        
        /// <summary>
        /// Each p_friend_apply_reply is written as a nested length-delimited message under tag 2.
        /// </summary>
        private List<p_friend_apply_reply> _reply_list = new List<p_friend_apply_reply>();
        [ProtoMember(2, Name="reply_list", DataFormat = DataFormat.Default)]
        public List<p_friend_apply_reply> reply_list
        {
            get { return _reply_list; }
            set { _reply_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="p_friend_apply_reply")]
    public class p_friend_apply_reply : IExtensible
    {
        
        /// <summary>
        /// Pairs one apply_id with an e_apply_code, so a single reply list can report a separate
        /// outcome for each id.
        /// </summary>
        private long _apply_id;

        private e_apply_code _apply_code;
        /// <summary>
        /// Required, so apply_id is written even when it is 0. As a TwosComplement long, 300 takes
        /// two bytes (0xAC 0x02), while any negative value takes ten.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="apply_id", DataFormat = DataFormat.TwosComplement)]
        public long apply_id
        {
            get { return _apply_id; }
            set { _apply_id = value; }
        }

        private IExtension extensionObject;
        [ProtoMember(2, IsRequired = false, Name="apply_code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_apply_code.reply_success)]
        public e_apply_code apply_code
        {
            get { return _apply_code; }
            set { _apply_code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_friend_apply_reject_reply")]
    public class c2s_friend_apply_reject_reply : IExtensible
    {
        
        private IExtension extensionObject;
        
        /// <summary>
        /// The initializer and DefaultValue are both 1. An op of 1 is not sent, and a decoder that
        /// finds no tag 1 still reads 1. Any other value is written out, for example 2 as 0x08
        /// 0x02.
        /// </summary>
        private int _op = (int)1;
        [ProtoMember(1, IsRequired = false, Name="op", DataFormat = DataFormat.TwosComplement), DefaultValue((int)1)]
        public int op
        {
            get { return _op; }
            set { _op = value; }
        }

        
        /// <summary>
        /// Same unpacked long list at tag 2 as in c2s_friend_apply_agree_reply. An empty list adds
        /// no bytes.
        /// </summary>
        private List<long> _apply_id_list = new List<long>();
        [ProtoMember(2, Name="apply_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<long> apply_id_list
        {
            get { return _apply_id_list; }
            set { _apply_id_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Has the same fields, tags and op default as c2s_friend_apply_reject_reply, so the two encode
    /// identically for the same values.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_friend_apply_reject_reply")]
    public class s2c_friend_apply_reject_reply : IExtensible
    {
        
        private IExtension extensionObject;
        
        /// <summary>
        /// The initializer again matches DefaultValue(1), so an omitted op decodes as 1 here too.
        /// </summary>
        private int _op = (int)1;
        [ProtoMember(1, IsRequired = false, Name="op", DataFormat = DataFormat.TwosComplement), DefaultValue((int)1)]
        public int op
        {
            get { return _op; }
            set { _op = value; }
        }

        
        private List<long> _apply_id_list = new List<long>();
        [ProtoMember(2, Name="apply_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<long> apply_id_list
        {
            get { return _apply_id_list; }
            set { _apply_id_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Holds only a repeated p_friend list under tag 1. An instance with an empty list encodes to
    /// zero bytes.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_add_friend")]
    public class s2c_add_friend : IExtensible
    {
        
        private IExtension extensionObject;

        
        private List<p_friend> _add_friend_list = new List<p_friend>();
        [ProtoMember(1, Name="add_friend_list", DataFormat = DataFormat.Default)]
        public List<p_friend> add_friend_list
        {
            get { return _add_friend_list; }
            set { _add_friend_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_friend_del")]
    public class c2s_friend_del : IExtensible
    {
        
        private long _friend_id;
        private IExtension extensionObject;
        /// <summary>
        /// Required long at tag 1, so ids outside the int range fit and a value of 0 is still
        /// written (0x08 0x00).
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="friend_id", DataFormat = DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Same single required friend_id layout as c2s_friend_del. c2s_friend_donate below uses it
    /// too.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_friend_del")]
    public class s2c_friend_del : IExtensible
    {
        
        private long _friend_id;
        private IExtension extensionObject;
        [ProtoMember(1, IsRequired = true, Name="friend_id", DataFormat = DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_friend_donate")]
    public class c2s_friend_donate : IExtensible
    {
        
        private long _friend_id;
        private IExtension extensionObject;
        /// <summary>
        /// Required, so the friend_id is always on the wire, even when it is 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="friend_id", DataFormat = DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response, with ok omitted on encode and restored on decode.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_friend_donate")]
    public class s2c_friend_donate : IExtensible
    {
        
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_refresh_donate_info")]
    public class s2c_refresh_donate_info : IExtensible
    {
        
        /// <summary>
        /// The initializer and DefaultValue are both 10. A value of 10 is omitted on encode and
        /// restored by the initializer on decode, while 9 is sent as 0x08 0x09.
        /// </summary>
        private int _left_donate_times = (int)10;
        [ProtoMember(1, IsRequired = false, Name="left_donate_times", DataFormat = DataFormat.TwosComplement), DefaultValue((int)10)]
        public int left_donate_times
        {
            get { return _left_donate_times; }
            set { _left_donate_times = value; }
        }

        /// <summary>
        /// Has no initializer, but the int default of 0 matches DefaultValue(0), so the same
        /// omit-and-restore rule holds for receive_donate.
        /// </summary>
        private int _receive_donate;
        private IExtension extensionObject;
        [ProtoMember(2, IsRequired = false, Name="receive_donate", DataFormat = DataFormat.TwosComplement), DefaultValue((int)0)]
        public int receive_donate
        {
            get { return _receive_donate; }
            set { _receive_donate = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_refresh_donate_state")]
    public class s2c_refresh_donate_state : IExtensible
    {
        
        private long _friend_id;
        private IExtension extensionObject;
        
        /// <summary>
        /// Starts as have_donate to match the DefaultValue on donate_state. That state is therefore
        /// never sent and is restored on decode; only other e_donate_state values appear under tag
        /// 2.
        /// </summary>
        private e_donate_state _donate_state = e_donate_state.have_donate;
        /// <summary>
        /// friend_id is tag 1 and required, so every encoded instance carries a friend id, even 0.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="friend_id", DataFormat = DataFormat.TwosComplement)]
        public long friend_id
        {
            get { return _friend_id; }
            set { _friend_id = value; }
        }
        [ProtoMember(2, IsRequired = false, Name="donate_state", DataFormat = DataFormat.TwosComplement), DefaultValue(e_donate_state.have_donate)]
        public e_donate_state donate_state
        {
            get { return _donate_state; }
            set { _donate_state = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Has no fields. Like c2s_get_friend_apply_list, it encodes to an empty payload, and the
    /// message type alone carries its meaning.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_clear_friend_cache")]
    public class s2c_clear_friend_cache : IExtensible
    {
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Another field-less message with an empty encoding.
    /// </summary>
    [Serializable, ProtoContract(Name="c2s_goods_list")]
    public class c2s_goods_list : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_goods_list")]
    public class s2c_goods_list : IExtensible
    {
        
        private IExtension extensionObject;

        
        /// <summary>
        /// Starts as an empty list, so a decoded message with no goods has an empty goods_list that
        /// can be used as is.
        /// </summary>
        private List<p_goods_info> _goods_list = new List<p_goods_info>();
        /// <summary>
        /// goods_list sits at tag 2. Any peer must use the same number for the entries to be
        /// recognised.
        /// </summary>
        [ProtoMember(2, Name="goods_list", DataFormat = DataFormat.Default)]
        public List<p_goods_info> goods_list
        {
            get { return _goods_list; }
            set { _goods_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_update_goods_list")]
    public class s2c_update_goods_list : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// Repeated p_goods_info under tag 1. Each element becomes a separate length-delimited
        /// entry, and the decoder appends them in wire order.
        /// </summary>
        private List<p_goods_info> _update_list = new List<p_goods_info>();
        [ProtoMember(1, Name="update_list", DataFormat = DataFormat.Default)]
        public List<p_goods_info> update_list
        {
            get { return _update_list; }
            set { _update_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_delete_goods")]
    public class s2c_delete_goods : IExtensible
    {
        
        private IExtension extensionObject;

        
        /// <summary>
        /// int ids as unpacked varints under tag 1. An empty list encodes to nothing, and a
        /// negative id takes ten bytes.
        /// </summary>
        private List<int> _del_id_list = new List<int>();
        [ProtoMember(1, Name="del_id_list", DataFormat = DataFormat.TwosComplement)]
        public List<int> del_id_list
        {
            get { return _del_id_list; }
            set { _del_id_list = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="s2c_trump_up_lv")]
    public class s2c_trump_up_lv : IExtensible
    {
        private int _old_lv;

        private int _new_lv;
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        /// <summary>
        /// Code is tag 1 with the usual ok default. old_lv and new_lv have no initializers but
        /// default to 0 like their DefaultValue, so a level of 0 is omitted and decodes back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        [ProtoMember(2, IsRequired = false, Name="old_lv", DataFormat = DataFormat.TwosComplement), DefaultValue((int)0)]
        public int old_lv
        {
            get { return _old_lv; }
            set { _old_lv = value; }
        }
        
        /// <summary>
        /// old_vice_attrs is tag 4, declared before new_lv (tag 3). protobuf-net writes fields in
        /// ascending tag order, so the order of declarations does not change the encoding.
        /// </summary>
        private List<c_attr> _old_vice_attrs = new List<c_attr>();
        [ProtoMember(4, Name="old_vice_attrs", DataFormat = DataFormat.Default)]
        public List<c_attr> old_vice_attrs
        {
            get { return _old_vice_attrs; }
            set { _old_vice_attrs = value; }
        }
        /// <summary>
        /// Tag 3. Setting new_lv to 5 adds 0x18 0x05 to the message.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name="new_lv", DataFormat = DataFormat.TwosComplement), DefaultValue((int)0)]
        public int new_lv
        {
            get { return _new_lv; }
            set { _new_lv = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_trump_equip")]
    public class c2s_trump_equip : IExtensible
    {
        
        private int _id;
        private long _partner_unique_id;
        private IExtension extensionObject;
        /// <summary>
        /// partner_unique_id is tag 2 and id is tag 1, declared in the opposite order. Both are
        /// required, so both are always written, even when they are 0.
        /// </summary>
        [ProtoMember(2, IsRequired = true, Name="partner_unique_id", DataFormat = DataFormat.TwosComplement)]
        public long partner_unique_id
        {
            get { return _partner_unique_id; }
            set { _partner_unique_id = value; }
        }
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response, with the same ok-default behaviour as the other s2c_ code messages.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_trump_equip")]
    public class s2c_trump_equip : IExtensible
    {
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_trump_unequip")]
    public class c2s_trump_unequip : IExtensible
    {
        private IExtension extensionObject;
        
        private int _id;
        /// <summary>
        /// Required int id at tag 1, so an id of 0 is still sent explicitly.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response, where ok encodes as an absent field.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_trump_unequip")]
    public class s2c_trump_unequip : IExtensible
    {
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_goods_sell")]
    public class c2s_goods_sell : IExtensible
    {
        
        private int _id;

        private IExtension extensionObject;
        
        /// <summary>
        /// The initializer matches DefaultValue(1) on num. Selling one unit sends only the id, and
        /// a decoder that sees no tag 2 reads num as 1, not 0.
        /// </summary>
        private int _num = (int)1;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Only values other than 1 reach the wire. For example, num 3 adds 0x10 0x03 after the id.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name="num", DataFormat = DataFormat.TwosComplement), DefaultValue((int)1)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response, where ok is omitted and restored through the initializer.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_goods_sell")]
    public class s2c_goods_sell : IExtensible
    {
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_goods_use")]
    public class c2s_goods_use : IExtensible
    {
        
        private int _id;

        private IExtension extensionObject;
        
        /// <summary>
        /// Same default-1 pairing as in c2s_goods_sell, so a missing num decodes as one unit.
        /// </summary>
        private int _num = (int)1;
        [ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [ProtoMember(2, IsRequired = false, Name="num", DataFormat = DataFormat.TwosComplement), DefaultValue((int)1)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response, sharing the ok-default rule.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_goods_use")]
    public class s2c_goods_use : IExtensible
    {
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    [Serializable, ProtoContract(Name="c2s_update_system_active")]
    public class c2s_update_system_active : IExtensible
    {
        private IExtension extensionObject;
        
        /// <summary>
        /// actives is a repeated system_active message under tag 1. It starts empty, so decoding
        /// appends each entry and an empty request adds no bytes.
        /// </summary>
        private List<system_active> _actives = new List<system_active>();
        [ProtoMember(1, Name="actives", DataFormat = DataFormat.Default)]
        public List<system_active> actives
        {
            get { return _actives; }
            set { _actives = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }

    
    /// <summary>
    /// Code-only response to the activity update, using the same ok default as the other code
    /// messages.
    /// </summary>
    [Serializable, ProtoContract(Name="s2c_update_system_active")]
    public class s2c_update_system_active : IExtensible
    {
        private IExtension extensionObject;
        
        private e_code _code = e_code.ok;
        [ProtoMember(1, IsRequired = false, Name="code", DataFormat = DataFormat.TwosComplement), DefaultValue(e_code.ok)]
        public e_code code
        {
            get { return _code; }
            set { _code = value; }
        }
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { 
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);}
    }
    
    
}

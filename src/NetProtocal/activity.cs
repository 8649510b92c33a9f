/*
 * Protobuf contracts for a sign-in activity. An empty request asks for sign info. The reply gives
 * a day number, an is_sign value and a list of per-day reward groups. A second empty request
 * performs the sign and gets back only a result code. Each p_reward_day wraps a list of
 * p_reward_msg, so rewards in the info reply nest two lists deep.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_sign_info")]
  public partial class c2s_get_sign_info : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_get_sign_info() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_sign_info")]
  public partial class s2c_get_sign_info : global::ProtoBuf.IExtensible {
    /// <summary>
    /// day and is_sign both start at 1, matching their DefaultValue(1) attributes. protobuf-net
    /// omits a value equal to its default, and a receiver keeps the initializer when the tag is
    /// absent. So a day of 1 travels as nothing and decodes back to 1, while a day of 0 has to be
    /// written.
    /// </summary>
    private int _day = 1;
    private int _is_sign = 1;
    private global::System.Collections.Generic.List<p_reward_day> _reward_list = new global::System.Collections.Generic.List<p_reward_day>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(1)]
    public int day {
      get { return _day; }
      set { _day = value; }
    }

    /// <summary>
    /// The same default rule applies here: is_sign 1 is never sent, while 0 is sent as tag 2
    /// followed by a single zero byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="is_sign", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(1)]
    public int is_sign {
      get { return _is_sign; }
      set { _is_sign = value; }
    }

    /// <summary>
    /// Tag 3 repeats once per entry, and each entry is encoded as a nested length-delimited
    /// p_reward_day in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name="reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_reward_day> reward_list {
      get { return _reward_list; }
      set { _reward_list = value; }
    }

    public s2c_get_sign_info() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_sign")]
  public partial class c2s_sign : global::ProtoBuf.IExtensible {
    /// <summary>
    /// No fields, so the sign request is an empty payload; all its meaning comes from the message
    /// type itself.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_sign() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_sign")]
  public partial class s2c_sign : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Initialized to ok in step with the DefaultValue, so a reply with no tag 1 reads as ok.
    /// </summary>
    private e_code _code = e_code.ok;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    public s2c_sign() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="p_reward_day")]
  public partial class p_reward_day : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Rewards for one entry, as repeated nested p_reward_msg under tag 1. An entry with no rewards
    /// still appears in the parent list as a zero-length message.
    /// </summary>
    private global::System.Collections.Generic.List<p_reward_msg> _reward = new global::System.Collections.Generic.List<p_reward_msg>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name="reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_reward_msg> reward {
      get { return _reward; }
      set { _reward = value; }
    }

    public p_reward_day() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

/*
 * Protobuf contracts for daily tasks and secret rewards. An empty request fetches the daily task
 * list. Its reply also carries a list of active ids and a total_active value. Separate requests
 * claim one task reward, one active reward or one secret reward by id, and each reply returns a
 * result code plus that same id, so a reply can be matched to its claim. Another empty request
 * fetches the secret reward list, where each entry has an id and a reward state.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_daily_task_list")]
  public partial class c2s_get_daily_task_list : global::ProtoBuf.IExtensible {
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_get_daily_task_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_daily_task_list")]
  public partial class s2c_get_daily_task_list : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Declared first but sent under tag 3, after the two lists. It is optional with default 0, so
    /// a total of 0 is not sent.
    /// </summary>
    private int _total_active = default(int);
    private global::System.Collections.Generic.List<p_daily_task> _daily_task_list = new global::System.Collections.Generic.List<p_daily_task>();
    /// <summary>
    /// Each int is a plain varint in its own unpacked tag-2 entry, and an empty list sends nothing.
    /// </summary>
    private global::System.Collections.Generic.List<int> _reward_active_id_list = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Repeated nested p_daily_task entries under tag 1, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="daily_task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_daily_task> daily_task_list {
      get { return _daily_task_list; }
      set { _daily_task_list = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name="reward_active_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> reward_active_id_list {
      get { return _reward_active_id_list; }
      set { _reward_active_id_list = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="total_active", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_active {
      get { return _total_active; }
      set { _total_active = value; }
    }

    public s2c_get_daily_task_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_task_daily_reward")]
  public partial class c2s_task_daily_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required, so the task id to claim is written even when it is 0.
    /// </summary>
    private int _task_id;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int task_id {
      get { return _task_id; }
      set { _task_id = value; }
    }

    public c2s_task_daily_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_task_daily_reward")]
  public partial class s2c_task_daily_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// code and the returned task_id are both optional. A reply with code ok and task 0 encodes to
    /// an empty payload and decodes back to exactly that. A reply with code ok and task 12 carries
    /// only tag 2.
    /// </summary>
    private e_code _code = e_code.ok;
    private int _task_id = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int task_id {
      get { return _task_id; }
      set { _task_id = value; }
    }

    public s2c_task_daily_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_task_daily_active_reward")]
  public partial class c2s_task_daily_active_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required tag 1; the id of the active reward being claimed.
    /// </summary>
    private int _active_id;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }

    public c2s_task_daily_active_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_task_daily_active_reward")]
  public partial class s2c_task_daily_active_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Same pattern as the task reply: ok and 0 are both defaults, so each is sent only when it
    /// differs.
    /// </summary>
    private e_code _code = e_code.ok;
    private int _active_id = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="active_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int active_id {
      get { return _active_id; }
      set { _active_id = value; }
    }

    public s2c_task_daily_active_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_task_secret_reward")]
  public partial class c2s_task_secret_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Required id of the secret reward being claimed.
    /// </summary>
    private int _id;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    public c2s_task_secret_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_task_secret_reward")]
  public partial class s2c_task_secret_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// code ok and id 0 are omitted. A receiver relies on these same initializers to restore them
    /// when the tags are absent.
    /// </summary>
    private e_code _code = e_code.ok;
    private int _id = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    public s2c_task_secret_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_task_secret_reward")]
  public partial class c2s_get_task_secret_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty request; only the extension store is present.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_get_task_secret_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_task_secret_reward")]
  public partial class s2c_get_task_secret_reward : global::ProtoBuf.IExtensible {
    /// <summary>
    /// One nested p_task_secret_reward per entry under tag 1; an empty list gives an empty payload.
    /// </summary>
    private global::System.Collections.Generic.List<p_task_secret_reward> _secret_reward_list = new global::System.Collections.Generic.List<p_task_secret_reward>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name="secret_reward_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_task_secret_reward> secret_reward_list {
      get { return _secret_reward_list; }
      set { _secret_reward_list = value; }
    }

    public s2c_get_task_secret_reward() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="p_task_secret_reward")]
  public partial class p_task_secret_reward : global::ProtoBuf.IExtensible {
    private int _id;
    /// <summary>
    /// Starts at not_finish to match its DefaultValue. An entry in that state carries only its
    /// required id on the wire, while an entry with id 7 in any other state carries both tags.
    /// </summary>
    private e_task_reward_state _state = e_task_reward_state.not_finish;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_task_reward_state.not_finish)]
    public e_task_reward_state state {
      get { return _state; }
      set { _state = value; }
    }

    public p_task_secret_reward() {
    }
  
    /// <summary>
    /// Same lazy store as the other contracts: unknown tags decoded into a p_task_secret_reward are
    /// kept and written back out.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

/*
 * Protobuf contracts for story branch state. An empty request fetches everything. The reply
 * returns a list of p_story entries (id, progress string, state) and a list of p_story_data
 * entries (id, type, num, optional append). Two update requests each send back one of those lists,
 * and each reply carries only a result code. Story progress and story data therefore go up
 * separately, using the same item types as the fetch reply.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_get_story_branch")]
  public partial class c2s_get_story_branch : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Empty request; the extension store is its only member.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_get_story_branch() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_get_story_branch")]
  public partial class s2c_get_story_branch : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Both lists start empty and non-null. Decoding appends into them, so merging a second payload
    /// into the same instance adds to the old entries unless the lists are cleared or replaced
    /// first.
    /// </summary>
    private global::System.Collections.Generic.List<p_story> _story_list = new global::System.Collections.Generic.List<p_story>();
    private global::System.Collections.Generic.List<p_story_data> _data_list = new global::System.Collections.Generic.List<p_story_data>();
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Tags 1 and 2 are independent repeated fields. The number of stories and the number of data
    /// entries need not match, and either may be zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name="story_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_story> story_list {
      get { return _story_list; }
      set { _story_list = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name="data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_story_data> data_list {
      get { return _data_list; }
      set { _data_list = value; }
    }

    public s2c_get_story_branch() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="p_story")]
  public partial class p_story : global::ProtoBuf.IExtensible {
    /// <summary>
    /// All three p_story fields are required, so id and state are written even when they are 0.
    /// </summary>
    private int _id;
    private string _progress;
    private int _state;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    /// <summary>
    /// The only string in these contracts, sent as a length-delimited UTF-8 field. Its content is
    /// not parsed here.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="progress", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string progress {
      get { return _progress; }
      set { _progress = value; }
    }

    /// <summary>
    /// Required varint under tag 3; the code gives no meaning to particular values of state.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state {
      get { return _state; }
      set { _state = value; }
    }

    public p_story() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="p_story_data")]
  public partial class p_story_data : global::ProtoBuf.IExtensible {
    /// <summary>
    /// id, type and num are required and always written; append alone is optional.
    /// </summary>
    private int _id;
    private int _type;
    private int _num;
    private int _append;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id; }
      set { _id = value; }
    }

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type {
      get { return _type; }
      set { _type = value; }
    }

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num {
      get { return _num; }
      set { _num = value; }
    }

    /// <summary>
    /// append defaults to 0 and is omitted at 0, so only entries with a nonzero append carry tag 4.
    /// For example, id 5, type 2, num 3, append 0 encodes three fields, and append 1 adds a fourth.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name="append", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int append {
      get { return _append; }
      set { _append = value; }
    }

    public p_story_data() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_update_story_list")]
  public partial class c2s_update_story_list : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Same p_story item type as story_list in s2c_get_story_branch, also under tag 1, so entries
    /// received there can be sent back here unchanged.
    /// </summary>
    private global::System.Collections.Generic.List<p_story> _story_list = new global::System.Collections.Generic.List<p_story>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name="story_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_story> story_list {
      get { return _story_list; }
      set { _story_list = value; }
    }

    public c2s_update_story_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_update_story_list")]
  public partial class s2c_update_story_list : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Defaults to ok in step with its DefaultValue, so an empty reply means ok.
    /// </summary>
    private e_code _code = e_code.ok;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    public s2c_update_story_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_update_story_data_list")]
  public partial class c2s_update_story_data_list : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Holds the same item type as data_list in the fetch reply, but under tag 1 instead of tag 2.
    /// A payload of one message therefore does not decode into the other's data_list.
    /// </summary>
    private global::System.Collections.Generic.List<p_story_data> _data_list = new global::System.Collections.Generic.List<p_story_data>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, Name="data_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_story_data> data_list {
      get { return _data_list; }
      set { _data_list = value; }
    }

    public c2s_update_story_data_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_update_story_data_list")]
  public partial class s2c_update_story_data_list : global::ProtoBuf.IExtensible {
    /// <summary>
    /// As in the other replies, ok is the default and is not written.
    /// </summary>
    private e_code _code = e_code.ok;
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    public s2c_update_story_data_list() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

/*
 * Protobuf contracts for saving, updating and loading PVE task state. Both client requests and the
 * load reply carry one main p_task under tag 1 and a repeated p_task list under tag 2. Because the
 * layouts match, a payload encoded from one of these messages decodes field for field as another.
 * c2s_load_pve_task has no fields and encodes to an empty payload. s2c_save_pve_task carries only
 * a result code. Every class keeps an extension store, so fields it does not know are kept through
 * a decode and re-encode.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_save_pve_task")]
  public partial class c2s_save_pve_task : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Nothing here assigns the main task, so a newly built message holds null until the caller
    /// sets it.
    /// </summary>
    private p_task _main_task;
    /// <summary>
    /// The list is created non-null so callers can Add without a null check. protobuf-net appends
    /// decoded items to the existing list, so a fresh instance starts from this empty list. An
    /// empty list puts nothing on the wire.
    /// </summary>
    private global::System.Collections.Generic.List<p_task> _sub_task_list = new global::System.Collections.Generic.List<p_task>();
    /// <summary>
    /// Extensible.GetExtensionObject fills this lazily with any fields whose tags this contract
    /// does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Tag 1 is marked required, so the serializer writes it instead of leaving it out as a
    /// default. The tag number, not the order of the properties, fixes the field's identity on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="main_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_task main_task {
      get { return _main_task; }
      set { _main_task = value; }
    }

    /// <summary>
    /// Repeated tag 2 with no DefaultValue: each item is its own nested tag-2 entry. Three
    /// sub-tasks give three entries, and zero give none.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="sub_task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_task> sub_task_list {
      get { return _sub_task_list; }
      set { _sub_task_list = value; }
    }

    public c2s_save_pve_task() {
    }
  
    /// <summary>
    /// protobuf-net calls this through the interface. With createIfMissing false it returns the
    /// current store, which stays null until unknown data arrives. With true it first creates the
    /// store in extensionObject.
    /// </summary>
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_save_pve_task")]
  public partial class s2c_save_pve_task : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Starts at e_code.ok to match the DefaultValue attribute below. A receiver that gets no tag 1
    /// keeps this initial value, so the initializer and the attribute must stay equal.
    /// </summary>
    private e_code _code = e_code.ok;
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Optional with default ok: a code of ok is left off the wire and an empty reply decodes as
    /// ok. Any other code is written as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_code.ok)]
    public e_code code {
      get { return _code; }
      set { _code = value; }
    }

    public s2c_save_pve_task() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_update_pve_task")]
  public partial class c2s_update_pve_task : global::ProtoBuf.IExtensible {
    private p_task _main_task;
    private global::System.Collections.Generic.List<p_task> _sub_task_list = new global::System.Collections.Generic.List<p_task>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="main_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_task main_task {
      get { return _main_task; }
      set { _main_task = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name="sub_task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_task> sub_task_list {
      get { return _sub_task_list; }
      set { _sub_task_list = value; }
    }

    public c2s_update_pve_task() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_load_pve_task")]
  public partial class c2s_load_pve_task : global::ProtoBuf.IExtensible {
    /// <summary>
    /// The extension store is the only member, so this request carries no data of its own.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;

    public c2s_load_pve_task() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="s2c_load_pve_task")]
  public partial class s2c_load_pve_task : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Uses the same tags 1 and 2 and the same p_task type as the save and update requests, so a
    /// loaded state can be copied into them member by member.
    /// </summary>
    private p_task _main_task;
    private global::System.Collections.Generic.List<p_task> _sub_task_list = new global::System.Collections.Generic.List<p_task>();
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="main_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public p_task main_task {
      get { return _main_task; }
      set { _main_task = value; }
    }

    [global::ProtoBuf.ProtoMember(2, Name="sub_task_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<p_task> sub_task_list {
      get { return _sub_task_list; }
      set { _sub_task_list = value; }
    }

    public s2c_load_pve_task() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

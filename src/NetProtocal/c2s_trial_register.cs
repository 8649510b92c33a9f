/*
 * Protobuf request that registers for a trial, sending a trial id, a major id and a list of
 * partner unique ids as 64-bit values.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="c2s_trial_register")]
  public partial class c2s_trial_register : global::ProtoBuf.IExtensible {
    private int _trial_id;
    private int _major_id;
    /// <summary>
    /// Fields are declared in a different order from their tags: the partner list uses tag 2 and
    /// major_id uses tag 3. Only the tags decide the wire layout.
    /// </summary>
    private global::System.Collections.Generic.List<long> _partner_unique_id_list = new global::System.Collections.Generic.List<long>();
    private global::ProtoBuf.IExtension extensionObject;

    /// <summary>
    /// Required, so the trial id is written even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="trial_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int trial_id {
      get { return _trial_id; }
      set { _trial_id = value; }
    }

    /// <summary>
    /// Each long is a plain varint in its own unpacked tag-2 entry. A negative id takes ten bytes,
    /// and an empty list sends nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name="partner_unique_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<long> partner_unique_id_list {
      get { return _partner_unique_id_list; }
      set { _partner_unique_id_list = value; }
    }

    /// <summary>
    /// Required tag 3, written after the partner entries because the tag numbers set that order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name="major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int major_id {
      get { return _major_id; }
      set { _major_id = value; }
    }

    public c2s_trial_register() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

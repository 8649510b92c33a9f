/*
 * Protobuf message for a count limit: a limit type, a count and a bought count. All three are
 * optional fields that are left off the wire while they hold their declared defaults.
 */
using ProtoBuf;

namespace NetProtocal {

  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="limit_num")]
  public partial class limit_num : global::ProtoBuf.IExtensible {
    /// <summary>
    /// Starts at never to match its DefaultValue. Since the default is not sent, a message with
    /// type never decodes the same as one with no type tag at all.
    /// </summary>
    private e_limit_num_type _type = e_limit_num_type.never;
    private int _num = default(int);
    private int _bought_num = default(int);
    private global::ProtoBuf.IExtension extensionObject;

    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name="type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(e_limit_num_type.never)]
    public e_limit_num_type type {
      get { return _type; }
      set { _type = value; }
    }

    /// <summary>
    /// num and bought_num both default to 0. A fresh limit_num with type never and both counts 0
    /// encodes to an empty payload.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name="num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int num {
      get { return _num; }
      set { _num = value; }
    }

    /// <summary>
    /// Optional tag 3: a bought_num of 0 is omitted, and any other value is written as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="bought_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bought_num {
      get { return _bought_num; }
      set { _bought_num = value; }
    }

    public limit_num() {
    }
  
    IExtension IExtensible.GetExtensionObject(bool createIfMissing) {
        return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}

/*
 * Protobuf-net response contract with one optional e_code field, code, at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_major_switch")]
  public class s2c_major_switch : IExtensible
  {

		  /// <summary>
		  /// The enum is encoded as its underlying value in a varint. Because e_code.ok is the
		  /// default, an empty payload reads back as ok.
		  /// </summary>
		  private e_code _code = e_code.ok;
		  [ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(e_code.ok)]
		  public e_code code
		  {
			get { return _code; }
			set { _code = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

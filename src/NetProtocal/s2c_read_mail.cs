/*
 * Protobuf-net response contract with a single required e_code field at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_read_mail")]
  public class s2c_read_mail : IExtensible
  {

		  /// <summary>
		  /// Required and uninitialized, it starts at default(e_code) and is written on every
		  /// serialize, rather than being skipped when it is ok.
		  /// </summary>
		  private e_code _code;
		  [ProtoMember(1, IsRequired = true, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

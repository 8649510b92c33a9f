/*
 * Protobuf-net response contract returning one e_code result at tag 1, optional with default
 * e_code.ok.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_update_guides")]
  public class s2c_update_guides : IExtensible
  {

		  /// <summary>
		  /// Because ok is the default, a reply whose code is ok carries no bytes for it; only
		  /// other codes appear on the wire.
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

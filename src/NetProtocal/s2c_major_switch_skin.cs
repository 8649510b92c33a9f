/*
 * Protobuf-net response contract carrying only an e_code result at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_major_switch_skin")]
  public class s2c_major_switch_skin : IExtensible
  {

		  /// <summary>
		  /// The initializer and DefaultValue are both e_code.ok. Changing one without the other
		  /// would make an omitted code decode as a different value.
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

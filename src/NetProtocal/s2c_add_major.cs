/*
 * Protobuf-net response contract wrapping one optional nested p_major message at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_add_major")]
  public class s2c_add_major : IExtensible
  {

		  /// <summary>
		  /// Defaults to null, and nothing is written while it is null. A received message without
		  /// tag 1 leaves major_info null, so readers must check it before use.
		  /// </summary>
		  private p_major _major_info = default(p_major);
		  [ProtoMember(1, IsRequired = false, Name=@"major_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  [DefaultValue(null)]
		  public p_major major_info
		  {
			get { return _major_info; }
			set { _major_info = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

/*
 * Protobuf-net response contract holding a repeated list of nested p_major messages at tag 1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_get_major_list")]
  public class s2c_get_major_list : IExtensible
  {

		  /// <summary>
		  /// Initialized empty, so a reply with no entries decodes to an empty list, not null. Each
		  /// p_major is written as its own length-delimited record.
		  /// </summary>
		  private System.Collections.Generic.List<p_major> _major_list = new System.Collections.Generic.List<p_major>();
		  [ProtoMember(1, Name=@"major_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<p_major> major_list
		  {
			get { return _major_list; }
			set { _major_list = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

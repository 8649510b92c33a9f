/*
 * Protobuf-net request contract carrying a repeated list of nested guide messages under tag 1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_update_guides")]
  public class c2s_update_guides : IExtensible
  {

		  /// <summary>
		  /// Each guide is written as a length-delimited nested message holding its id and state.
		  /// An empty list adds no bytes.
		  /// </summary>
		  private System.Collections.Generic.List<guide> _guide1 = new System.Collections.Generic.List<guide>();
		  [ProtoMember(1, Name=@"guide1", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<guide> guide1
		  {
			get { return _guide1; }
			set { _guide1 = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

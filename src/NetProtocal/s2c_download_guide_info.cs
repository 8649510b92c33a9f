/*
 * Protobuf-net response contract with two repeated lists: system_active entries at tag 1 and guide
 * entries at tag 2, the same guide type that c2s_update_guides sends.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_download_guide_info")]
  public class s2c_download_guide_info : IExtensible
  {

		  /// <summary>
		  /// Both lists start empty, so a reply missing either tag decodes to an empty list rather
		  /// than null. Each element is a separate length-delimited nested message.
		  /// </summary>
		  private System.Collections.Generic.List<system_active> _actives = new System.Collections.Generic.List<system_active>();
		  [ProtoMember(1, Name=@"actives", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<system_active> actives
		  {
			get { return _actives; }
			set { _actives = value; }
		  }

		  private System.Collections.Generic.List<guide> _guide1 = new System.Collections.Generic.List<guide>();
		  [ProtoMember(2, Name=@"guide1", DataFormat = global::ProtoBuf.DataFormat.Default)]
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

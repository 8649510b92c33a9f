/*
 * Nested protobuf-net message pairing a required int id with a required string state;
 * c2s_update_guides and s2c_download_guide_info both carry lists of it.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"guide")]
  public class guide : IExtensible
  {

		  private int _id;
		  [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int id
		  {
			get { return _id; }
			set { _id = value; }
		  }

		  /// <summary>
		  /// Unlike the empty-string fields elsewhere, state has no initializer and starts null on
		  /// a new guide. DataFormat.Default writes it as a length-delimited UTF-8 string.
		  /// </summary>
		  private string _state;
		  [ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public string state
		  {
			get { return _state; }
			set { _state = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

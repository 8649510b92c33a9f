/*
 * Protobuf-net contract holding a single required int id at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_guides_changed")]
  public class c2s_guides_changed : IExtensible
  {

		  private int _id;
		  /// <summary>
		  /// IsRequired makes protobuf-net write id even when it is 0, rather than skipping it as a
		  /// default.
		  /// </summary>
		  [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int id
		  {
			get { return _id; }
			set { _id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

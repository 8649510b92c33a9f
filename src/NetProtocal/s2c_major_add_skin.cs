/*
 * Protobuf-net message carrying one required int skin_id at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_major_add_skin")]
  public class s2c_major_add_skin : IExtensible
  {

		  private int _skin_id;
		  /// <summary>
		  /// Because it is required, it is written even at 0. As a TwosComplement varint, a
		  /// negative skin_id takes ten bytes.
		  /// </summary>
		  [ProtoMember(1, IsRequired = true, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int skin_id
		  {
			get { return _skin_id; }
			set { _skin_id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

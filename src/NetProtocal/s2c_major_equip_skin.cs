/*
 * Protobuf-net message pairing two required ints, major_id at tag 1 and skin_id at tag 2.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_major_equip_skin")]
  public class s2c_major_equip_skin : IExtensible
  {

		  private int _major_id;
		  /// <summary>
		  /// Both fields are required, so each is written on every serialize, even at 0. Tags 1 and
		  /// 2 must stay fixed for a receiver to decode them into the right field.
		  /// </summary>
		  [ProtoMember(1, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int major_id
		  {
			get { return _major_id; }
			set { _major_id = value; }
		  }

		  private int _skin_id;
		  [ProtoMember(2, IsRequired = true, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

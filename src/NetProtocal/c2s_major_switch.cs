/*
 * Protobuf-net request contract holding one required int, major_id, at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_major_switch")]
  public class c2s_major_switch : IExtensible
  {

		  private int _major_id;
		  /// <summary>
		  /// Because it is required, major_id is written even when 0. TwosComplement means a plain
		  /// varint, so a negative value takes ten bytes.
		  /// </summary>
		  [ProtoMember(1, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int major_id
		  {
			get { return _major_id; }
			set { _major_id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

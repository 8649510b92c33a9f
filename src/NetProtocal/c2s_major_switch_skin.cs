/*
 * Protobuf-net request contract whose only member is a required int skin_id at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_major_switch_skin")]
  public class c2s_major_switch_skin : IExtensible
  {

		  private int _skin_id;
		  /// <summary>
		  /// TwosComplement stores skin_id as a plain varint rather than zigzag. With IsRequired it
		  /// is emitted even at 0.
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

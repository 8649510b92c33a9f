/*
 * Protobuf-net message pairing two required ints, id and effect; s2c_download_guide_info carries a
 * list of them.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"system_active")]
  public class system_active : IExtensible
  {

		  private int _id;
		  [ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int id
		  {
			get { return _id; }
			set { _id = value; }
		  }

		  /// <summary>
		  /// Like id, effect is required and written even when 0. Both use TwosComplement varints,
		  /// so a negative value costs ten bytes.
		  /// </summary>
		  private int _effect;
		  [ProtoMember(2, IsRequired = true, Name=@"effect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int effect
		  {
			get { return _effect; }
			set { _effect = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

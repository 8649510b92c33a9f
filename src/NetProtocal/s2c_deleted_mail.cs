/*
 * Protobuf-net message carrying a single required 64-bit mail_id at tag 1.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_deleted_mail")]
  public class s2c_deleted_mail : IExtensible
  {

		  private long _mail_id;
		  /// <summary>
		  /// Because it is required, it is written even when 0. TwosComplement stores the long as a
		  /// plain varint, ten bytes for negatives.
		  /// </summary>
		  [ProtoMember(1, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public long mail_id
		  {
			get { return _mail_id; }
			set { _mail_id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

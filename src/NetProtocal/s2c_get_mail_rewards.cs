/*
 * Protobuf-net response contract whose only field lists 64-bit ids under tag 1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_get_mail_rewards")]
  public class s2c_get_mail_rewards : IExtensible
  {

		  /// <summary>
		  /// Starts empty, and an empty list writes no bytes. A reply with no failed ids is
		  /// therefore a zero-length payload unless unknown fields are held.
		  /// </summary>
		  private System.Collections.Generic.List<long> _failed_mail_ids = new System.Collections.Generic.List<long>();
		  [ProtoMember(1, Name=@"failed_mail_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public System.Collections.Generic.List<long> failed_mail_ids
		  {
			get { return _failed_mail_ids; }
			set { _failed_mail_ids = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

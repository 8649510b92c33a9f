/*
 * Protobuf-net request contract whose only field is a repeated list of 64-bit mail ids under tag
 * 1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_get_mail_rewards")]
  public class c2s_get_mail_rewards : IExtensible
  {

		  /// <summary>
		  /// Starts as an empty list rather than null, so callers can add ids at once; ids decoded
		  /// from the wire are added to it.
		  /// </summary>
		  private System.Collections.Generic.List<long> _mail_ids = new System.Collections.Generic.List<long>();
		  [ProtoMember(1, Name=@"mail_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public System.Collections.Generic.List<long> mail_ids
		  {
			get { return _mail_ids; }
			set { _mail_ids = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

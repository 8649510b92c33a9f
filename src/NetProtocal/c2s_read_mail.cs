/*
 * Protobuf-net request contract whose single field, mail_id, is a repeated list of 64-bit values
 * at tag 1.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_read_mail")]
  public class c2s_read_mail : IExtensible
  {

		  /// <summary>
		  /// The list starts empty rather than null. With no IsPacked setting, each element is
		  /// written as its own tagged varint, so an empty list writes nothing.
		  /// </summary>
		  private System.Collections.Generic.List<long> _mail_id = new System.Collections.Generic.List<long>();
		  [ProtoMember(1, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public System.Collections.Generic.List<long> mail_id
		  {
			get { return _mail_id; }
			set { _mail_id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

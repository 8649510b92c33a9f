/*
 * Protobuf-net response contract carrying a repeated list of p_mail_list entries at tag 1;
 * s2c_update_mail_list has the identical layout.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_mail_list")]
  public class s2c_mail_list : IExtensible
  {

		  /// <summary>
		  /// Starts empty. Each p_mail_list is a length-delimited nested message, and an empty list
		  /// adds no bytes.
		  /// </summary>
		  private System.Collections.Generic.List<p_mail_list> _mails = new System.Collections.Generic.List<p_mail_list>();
		  [ProtoMember(1, Name=@"mails", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<p_mail_list> mails
		  {
			get { return _mails; }
			set { _mails = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

/*
 * Empty protobuf-net contract c2s_mail_list with no declared fields.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_mail_list")]
  public class c2s_mail_list : IExtensible
  {

  	  /// <summary>
  	  /// The store is created only when createIfMissing is true, and it keeps undeclared tags read
  	  /// from the wire so they are written back out.
  	  /// </summary>
  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

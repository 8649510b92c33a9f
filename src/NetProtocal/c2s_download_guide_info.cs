/*
 * Empty protobuf-net contract c2s_download_guide_info; with no members and no stored unknown
 * fields, it encodes to zero bytes.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_download_guide_info")]
  public class c2s_download_guide_info : IExtensible
  {

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

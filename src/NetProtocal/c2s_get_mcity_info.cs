/*
 * Field-less protobuf-net contract c2s_get_mcity_info; it writes zero bytes unless unknown fields
 * were read into its extension store.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_get_mcity_info")]
  public class c2s_get_mcity_info : IExtensible
  {

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

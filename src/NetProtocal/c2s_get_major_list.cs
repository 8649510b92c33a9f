/*
 * Protobuf-net contract c2s_get_major_list declares no fields; without stored unknown fields it
 * serializes to an empty payload.
 */
using System;
using UnityEngine;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_get_major_list")]
  public class c2s_get_major_list : IExtensible
  {

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

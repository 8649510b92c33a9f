/*
 * Protobuf-net message, nested as defence_info in s2c_get_mcity_info, pairing a required int
 * major_id with a repeated list of 64-bit ids.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"p_mcity_defence")]
  public class p_mcity_defence : IExtensible
  {

		  private int _major_id;
		  [ProtoMember(1, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int major_id
		  {
			get { return _major_id; }
			set { _major_id = value; }
		  }

		  /// <summary>
		  /// Starts empty, so a decoded message without tag 2 gives an empty list. Entries are
		  /// unpacked varints, each carrying its own tag, and a negative id takes ten bytes.
		  /// </summary>
		  private System.Collections.Generic.List<long> _partner_unique_id_list = new System.Collections.Generic.List<long>();
		  [ProtoMember(2, Name=@"partner_unique_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public System.Collections.Generic.List<long> partner_unique_id_list
		  {
			get { return _partner_unique_id_list; }
			set { _partner_unique_id_list = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

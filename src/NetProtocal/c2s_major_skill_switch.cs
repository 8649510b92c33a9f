/*
 * Protobuf-net request contract pairing a required major_id and skill_id with an optional int pos
 * whose default is 2.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"c2s_major_skill_switch")]
  public class c2s_major_skill_switch : IExtensible
  {

		  private int _major_id;
		  [ProtoMember(1, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int major_id
		  {
			get { return _major_id; }
			set { _major_id = value; }
		  }

		  /// <summary>
		  /// The initializer and DefaultValue must both be 2. Protobuf-net omits pos when it equals
		  /// 2, and a reader that finds tag 2 missing keeps the initial 2. If the two values
		  /// differed, an omitted pos would decode wrong.
		  /// </summary>
		  private int _pos = (int)2;
		  [ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue((int)2)]
		  public int pos
		  {
			get { return _pos; }
			set { _pos = value; }
		  }

		  private int _skill_id;
		  [ProtoMember(3, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int skill_id
		  {
			get { return _skill_id; }
			set { _skill_id = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

/*
 * Protobuf-net message with a required int build_id and an optional int is_damaged that defaults
 * to 0.
 */
using System;
using UnityEngine;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"p_mcity_build")]
  public class p_mcity_build : IExtensible
  {

		  private int _build_id;
		  [ProtoMember(1, IsRequired = true, Name=@"build_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int build_id
		  {
			get { return _build_id; }
			set { _build_id = value; }
		  }

		  /// <summary>
		  /// is_damaged is an int, not a bool. A value of 0 matches its default and is left off the
		  /// wire, while any other value, negatives included, is written.
		  /// </summary>
		  private int _is_damaged = default(int);
		  [ProtoMember(2, IsRequired = false, Name=@"is_damaged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(default(int))]
		  public int is_damaged
		  {
			get { return _is_damaged; }
			set { _is_damaged = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

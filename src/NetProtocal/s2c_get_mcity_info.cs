/*
 * Protobuf-net response contract that gathers one reply from a required avatar_id, optional int
 * counters, repeated lists of ints, p_mcity_build and c_reward_goods entries, and an optional
 * nested p_mcity_defence. Each optional scalar's initializer equals its DefaultValue, so
 * protobuf-net skips it when unchanged and a reader missing the tag keeps that value. The lists
 * start empty, so absent tags give empty lists rather than null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"s2c_get_mcity_info")]
  public class s2c_get_mcity_info : IExtensible
  {

		  private int _avatar_id;
		  [ProtoMember(1, IsRequired = true, Name=@"avatar_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int avatar_id
		  {
			get { return _avatar_id; }
			set { _avatar_id = value; }
		  }

		  /// <summary>
		  /// Repeated ints written unpacked, one tag per element; an empty list writes nothing.
		  /// </summary>
		  private System.Collections.Generic.List<int> _avatar_list = new System.Collections.Generic.List<int>();
		  [ProtoMember(2, Name=@"avatar_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public System.Collections.Generic.List<int> avatar_list
		  {
			get { return _avatar_list; }
			set { _avatar_list = value; }
		  }

		  /// <summary>
		  /// can_rob is an int defaulting to 0. A value of 0 is omitted when serializing, and any
		  /// other value is written.
		  /// </summary>
		  private int _can_rob = default(int);
		  [ProtoMember(3, IsRequired = false, Name=@"can_rob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(default(int))]
		  public int can_rob
		  {
			get { return _can_rob; }
			set { _can_rob = value; }
		  }

		  private System.Collections.Generic.List<p_mcity_build> _build_list = new System.Collections.Generic.List<p_mcity_build>();
		  [ProtoMember(4, Name=@"build_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<p_mcity_build> build_list
		  {
			get { return _build_list; }
			set { _build_list = value; }
		  }

		  private System.Collections.Generic.List<c_reward_goods> _bag_goods_list = new System.Collections.Generic.List<c_reward_goods>();
		  [ProtoMember(5, Name=@"bag_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<c_reward_goods> bag_goods_list
		  {
			get { return _bag_goods_list; }
			set { _bag_goods_list = value; }
		  }

		  /// <summary>
		  /// Starts null and is skipped on serialize while null. A reply without tag 6 leaves it
		  /// null, so check it before reading its major_id or id list.
		  /// </summary>
		  private p_mcity_defence _defence_info = default(p_mcity_defence);
		  [ProtoMember(6, IsRequired = false, Name=@"defence_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  [DefaultValue(null)]
		  public p_mcity_defence defence_info
		  {
			get { return _defence_info; }
			set { _defence_info = value; }
		  }

		  /// <summary>
		  /// Another int default of 0: it is omitted when 0, and a reader without tag 7 sees
		  /// rob_times as 0.
		  /// </summary>
		  private int _rob_times = default(int);
		  [ProtoMember(7, IsRequired = false, Name=@"rob_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(default(int))]
		  public int rob_times
		  {
			get { return _rob_times; }
			set { _rob_times = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

/*
 * Protobuf-net message for one mail entry, nested in lists by s2c_mail_list and
 * s2c_update_mail_list. The required ids are written every time. Each optional field starts at the
 * value its DefaultValue names, so protobuf-net skips a field holding that value, and a reader
 * missing the tag keeps the same starting value. The two repeated fields start as empty lists.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
 	[global::System.Serializable, ProtoContract(Name=@"p_mail_list")]
  public class p_mail_list : IExtensible
  {

		  private long _mail_id;
		  [ProtoMember(1, IsRequired = true, Name=@"mail_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public long mail_id
		  {
			get { return _mail_id; }
			set { _mail_id = value; }
		  }

		  private long _sender_id;
		  [ProtoMember(2, IsRequired = true, Name=@"sender_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public long sender_id
		  {
			get { return _sender_id; }
			set { _sender_id = value; }
		  }

		  /// <summary>
		  /// The initializer 1 matches DefaultValue(1). A read_state of 1 is not sent, and a
		  /// message without tag 3 decodes as 1, so 0 must be sent explicitly and is.
		  /// </summary>
		  private int _read_state = 1;
		  [ProtoMember(3, IsRequired = false, Name=@"read_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(1)]
		  public int read_state
		  {
			get { return _read_state; }
			set { _read_state = value; }
		  }

		  private int _mail_base_id;
		  [ProtoMember(4, IsRequired = true, Name=@"mail_base_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  public int mail_base_id
		  {
			get { return _mail_base_id; }
			set { _mail_base_id = value; }
		  }

		  /// <summary>
		  /// No initializer is needed because an int already starts at 0, which equals
		  /// DefaultValue. A send_time of 0 is left off the wire.
		  /// </summary>
		  private int _send_time;
		  [ProtoMember(5, IsRequired = false, Name=@"send_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(default(int))]
		  public int send_time
		  {
			get { return _send_time; }
			set { _send_time = value; }
		  }

		  /// <summary>
		  /// Starts as string.Empty to match DefaultValue(""). An empty title is omitted, and a
		  /// missing one reads back as empty rather than null. Content at tag 7 follows the same
		  /// rule.
		  /// </summary>
		  private string _title = string.Empty;
		  [ProtoMember(6, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  [DefaultValue("")]
		  public string title
		  {
			get { return _title; }
			set { _title = value; }
		  }

		  private string _content = string.Empty;
		  [ProtoMember(7, IsRequired = false, Name=@"content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  [DefaultValue("")]
		  public string content
		  {
			get { return _content; }
			set { _content = value; }
		  }

		  private System.Collections.Generic.List<string> _param = new System.Collections.Generic.List<string>();
		  [ProtoMember(8, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<string> param
		  {
			get { return _param; }
			set { _param = value; }
		  }

		  /// <summary>
		  /// Each reward is a nested p_reward_msg written length-delimited. Because the list starts
		  /// empty, an absent tag 9 yields no rewards rather than null.
		  /// </summary>
		  private System.Collections.Generic.List<p_reward_msg> _rewards = new System.Collections.Generic.List<p_reward_msg>();
		  [ProtoMember(9, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
		  public System.Collections.Generic.List<p_reward_msg> rewards
		  {
			get { return _rewards; }
			set { _rewards = value; }
		  }

		  /// <summary>
		  /// Works like read_state: 1 is the default, is not serialized, and is what a reader sees
		  /// when tag 10 is absent.
		  /// </summary>
		  private int _reward_state = 1;
		  [ProtoMember(10, IsRequired = false, Name=@"reward_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		  [DefaultValue(1)]
		  public int reward_state
		  {
			get { return _reward_state; }
			set { _reward_state = value; }
		  }

  	  private IExtension extensionObject;
	  IExtension IExtensible.GetExtensionObject(bool createIfMissing)
 	  { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}

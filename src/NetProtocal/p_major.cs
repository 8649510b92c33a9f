/*
 * Describes one actor as a protobuf-net message, carrying id, quality, all skill ids, equipped
 * skills and skin id in fields 1 through 5. ActorInfo.ResetActorInfo reads its skills from this
 * message, and ActorInfo.Major builds one from an actor's state.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProtocal
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_major")]
	public class p_major : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// curHp has no ProtoMember attribute, so it is never serialized.
		/// </summary>
		public double curHp;
		private int _major_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"major_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int major_id
		{
			get { return _major_id; }
			set { _major_id = value; }
		}
		/// <summary>
		/// The initializer and DefaultValue both use 4, so a quality of 4 may be left out when
		/// writing, and a message without field 2 reads back as 4.
		/// </summary>
		private int _quality = (int)4;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)4)]
		public int quality
		{
			get { return _quality; }
			set { _quality = value; }
		}
		/// <summary>
		/// Both repeated fields start as empty lists, so a message with no entries yields an empty
		/// list rather than null.
		/// </summary>
		private System.Collections.Generic.List<int> _skill_all_list = new System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(3, Name=@"skill_all_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<int> skill_all_list
		{
			get { return _skill_all_list; }
			set { _skill_all_list = value; }
		}
		private System.Collections.Generic.List<p_major_equip_skill> _skills = new System.Collections.Generic.List<p_major_equip_skill>();
		[global::ProtoBuf.ProtoMember(4, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<p_major_equip_skill> skills
		{
			get { return _skills; }
			set { _skills = value; }
		}
		private int _skin_id;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"skin_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue((int)0)]
		public int skin_id
		{
			get { return _skin_id; }
			set { _skin_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			=> ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
	}
	
}

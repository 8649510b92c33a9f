/*
 * Protobuf contract for a battle message: an optional battle id (field 1), a repeated list of
 * partner unique ids (field 2), and an extension slot that keeps fields this class does not
 * declare.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal{
	#region 淘龙海宫
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_battle")]
	public class p_battle : global::ProtoBuf.IExtensible
	{
	  public p_battle() {}
	  
		/// <summary>
		/// Not tagged with ProtoMember, so protobuf-net neither writes nor reads it; it lives only
		/// on the client-side object.
		/// </summary>
		public int trigger_id;
		private int _battle_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"battle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int battle_id
		{
			get { return _battle_id; }
			set { _battle_id = value; }
		}
		/// <summary>
		/// Created up front so callers can read and add to it without a null check unless null is
		/// assigned.
		/// </summary>
		private System.Collections.Generic.List<long> _partner_unique_ids = new System.Collections.Generic.List<long>();
		[global::ProtoBuf.ProtoMember(2, Name=@"partner_unique_ids",  DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public System.Collections.Generic.List<long> partner_unique_ids
		{
			get { return _partner_unique_ids; }
			set { _partner_unique_ids = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion
}

/*
 * Protobuf contract for the server's reply about the player's realtime PvP ranking match. The
 * state and next period time are required, while the sign flag, formation, rank and punish time
 * are optional and are written only when they differ from their defaults. It also carries three
 * client-only flags, which have no ProtoMember tag and so are never serialized. RealtimePvpProxy
 * sets these flags while match and cancel requests are waiting for a reply.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProtocal{
	#region 时时_pvp_个人积分赛
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_realtime_pvp_info")]
	public class s2c_get_realtime_pvp_info : global::ProtoBuf.IExtensible
	{
        /// <summary>
        /// mIsMatch turns true when the server accepts a match and false on a successful cancel or
        /// a timeout; IsMathing also counts a pending match click as matching.
        /// </summary>
        public bool mIsMatch = false;
        public bool mIsClickMatch = false;
        public bool mIsClickCancel = false;

	  public s2c_get_realtime_pvp_info() {}
	  
	  private realtime_pvp_state _state1;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public realtime_pvp_state state1
		{
			get { return _state1; }
			set { _state1 = value; }
		}
		private int _sign;
		/// <summary>
		/// Because of the default-value attribute, zero is not written; the proxy sets this to 1
		/// locally after a successful sign-up.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sign", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int sign
		{
			get { return _sign; }
			set { _sign = value; }
		}
		private int _next_period_time;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"next_period_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int next_period_time
		{
			get { return _next_period_time; }
			set { _next_period_time = value; }
		}
		private p_formation _formation;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public p_formation formation
		{
			get { return _formation; }
			set { _formation = value; }
		}
		private p_realtime_pvp_rank _rank;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue(null)]
		public p_realtime_pvp_rank rank
		{
			get { return _rank; }
			set { _rank = value; }
		}
		/// <summary>
		/// Compared with the server time when a match is refused for a penalty; the difference is
		/// shown as the wait.
		/// </summary>
		private int _punish_time;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"punish_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
		public int punish_time
		{
			get { return _punish_time; }
			set { _punish_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	#endregion
}

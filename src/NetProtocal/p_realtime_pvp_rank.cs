/*
 * Carries one ranking row for protobuf-net: five scalar fields under tags 1 to 5 and a repeated
 * reward list under tag 6. Scalars left at 0 or empty are not written and read back at those
 * values. The reward list starts empty, so readers can iterate it without a null check.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// One row of the score match ranking, with the rewards for that rank.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"p_realtime_pvp_rank")]
    public class p_realtime_pvp_rank : global::ProtoBuf.IExtensible
    {
        public p_realtime_pvp_rank() {}

        /// <summary>
        /// RealtimePvpProxy.SortRankData sorts by the field named "_rank", so the field keeps that
        /// name.
        /// </summary>
        private int _rank;
        /// <summary>
        /// A rank of 0 is never sent and an absent rank reads as 0, so a reader cannot tell rank 0
        /// from no rank.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private string _name = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private int _score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int score
        {
            get { return _score; }
            set { _score = value; }
        }
        private int _max_win_seq;
        /// <summary>
        /// max_win_seq and win_seq are independent ints; nothing here keeps win_seq at or below
        /// max_win_seq.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"max_win_seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int max_win_seq
        {
            get { return _max_win_seq; }
            set { _max_win_seq = value; }
        }
        private int _win_seq;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"win_seq", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int win_seq
        {
            get { return _win_seq; }
            set { _win_seq = value; }
        }
        private List<p_reward_msg> _product = new List<p_reward_msg>();
        /// <summary>
        /// Holds p_reward_msg entries. Deserializing into a reused row appends to the existing list
        /// instead of replacing it, and an empty list writes nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, Name=@"product", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<p_reward_msg> product
        {
            get { return _product; }
            set { _product = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Unknown tags from the sender are kept here and written back out when the row is
        /// serialized again.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

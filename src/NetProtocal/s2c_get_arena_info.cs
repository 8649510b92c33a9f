/*
 * Arena state reply made of four varint ints at tags 1 to 4, a repeated int list at tag 5 and a
 * nested formation message at tag 6. Each scalar is left out when 0 and the formation when null,
 * so after decoding an absent field cannot be told from a zero value. The list starts empty and
 * the formation starts null, which is what a reader sees for any field missing from the payload.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// The player's arena state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"s2c_get_arena_info")]
    public class s2c_get_arena_info : global::ProtoBuf.IExtensible
    {
        public s2c_get_arena_info() {}

        /// <summary>
        /// This and the next three ints each read 0 when their tag is missing. No field here
        /// records whether a value was actually sent.
        /// </summary>
        private int _rank;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private int _best_rank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"best_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int best_rank
        {
            get { return _best_rank; }
            set { _best_rank = value; }
        }
        private int _left_times;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"left_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int left_times
        {
            get { return _left_times; }
            set { _left_times = value; }
        }
        private int _have_buy_times;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"have_buy_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int have_buy_times
        {
            get { return _have_buy_times; }
            set { _have_buy_times = value; }
        }
        /// <summary>
        /// Ids of the best-rank rewards already claimed.
        /// </summary>
        private List<int> _reward_id_list = new List<int>();
        /// <summary>
        /// Repeated, unpacked tag 5: one varint entry per claimed id, appended into the list that
        /// starts empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, Name=@"reward_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<int> reward_id_list
        {
            get { return _reward_id_list; }
            set { _reward_id_list = value; }
        }
        /// <summary>
        /// Null unless tag 6 arrives, and a null formation is not serialized, so a reader must
        /// handle null here.
        /// </summary>
        private p_formation _formation;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [DefaultValue(null)]
        public p_formation formation
        {
            get { return _formation; }
            set { _formation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

/*
 * Names an opponent to fight in a protobuf-net message. The opponent's player id and rank travel
 * as fields 1 and 2, and the ids the client last saw in that opponent's lineup follow as repeated
 * field 3. Field numbers, not property names, identify each value on the wire, so they must stay
 * fixed for both sides to agree.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace NetProtocal
{
    /// <summary>
    /// Request to challenge an opponent, with the ids of its lineup as the client saw it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"c2s_arena_challenge")]
    public class c2s_arena_challenge : global::ProtoBuf.IExtensible
    {
        public c2s_arena_challenge() {}

        private long _challenge_player_id;
        /// <summary>
        /// TwosComplement writes a plain varint. A zero id matches the DefaultValue and is left off
        /// the wire, so the receiver sees 0 either way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"challenge_player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(long))]
        public long challenge_player_id
        {
            get { return _challenge_player_id; }
            set { _challenge_player_id = value; }
        }
        private int _challenge_rank;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"challenge_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int challenge_rank
        {
            get { return _challenge_rank; }
            set { _challenge_rank = value; }
        }
        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check. IsPacked is not set,
        /// so each id is written as its own tagged field 3 entry, and an empty list writes nothing.
        /// </summary>
        private List<long> _camp_id_list = new List<long>();
        [global::ProtoBuf.ProtoMember(3, Name=@"camp_id_list", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public List<long> camp_id_list
        {
            get { return _camp_id_list; }
            set { _camp_id_list = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

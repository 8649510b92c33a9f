#pragma warning disable CS1591, CS0612, CS0618, CS3021, IDE1006
namespace NetProtocal
{

    /// <summary>
    /// No member has the value 0, so default(e_pvp_result), or a field set to 0, matches no named
    /// result and ToString returns "0".
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_pvp_result")]
    public enum e_pvp_result
    {

        /// <summary>
        /// On the wire only Value counts: renaming a C# member leaves messages unchanged, but
        /// changing a Value makes this side read the other side's numbers as different members.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_loading_timeout", Value = 1)]
        pvp_result_loading_timeout = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_finished", Value = 2)]
        pvp_result_finished = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_error", Value = 3)]
        pvp_result_error = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_player_not_online", Value = 4)]
        pvp_result_player_not_online = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_loading_reconnect_timeout", Value = 5)]
        pvp_result_loading_reconnect_timeout = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_players_all_offline", Value = 6)]
        pvp_result_players_all_offline = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"pvp_result_player_quit", Value = 7)]
        pvp_result_player_quit = 7
    }

    /// <summary>
    /// Values run from 0 to 5 with no gaps, so a field left at its default reads as
    /// lib_pvp_state_loading.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_pvp_state")]
    public enum e_pvp_state
    {

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_loading", Value = 0)]
        lib_pvp_state_loading = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_play", Value = 1)]
        lib_pvp_state_play = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_over", Value = 2)]
        lib_pvp_state_over = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_next", Value = 3)]
        lib_pvp_state_next = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_welcome", Value = 4)]
        lib_pvp_state_welcome = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_state_pause", Value = 5)]
        lib_pvp_state_pause = 5
    }

    /// <summary>
    /// The numbering skips 5: the named values are 0 to 4 and then 6, so a loop over 0 to Max or a
    /// cast from an integer range can produce the unnamed value 5.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_pvp_turn_state")]
    public enum e_pvp_turn_state
    {

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_turn_state_start", Value = 0)]
        lib_pvp_turn_state_start = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_turn_state_select", Value = 1)]
        lib_pvp_turn_state_select = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_turn_state_attack", Value = 2)]
        lib_pvp_turn_state_attack = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_turn_state_over", Value = 3)]
        lib_pvp_turn_state_over = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"lib_pvp_turn_state_none", Value = 4)]
        lib_pvp_turn_state_none = 4,

        /// <summary>
        /// This member sits at 6, not 5, so it is not next in line after lib_pvp_turn_state_none.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"lib_record_turn_state_attack", Value = 6)]
        lib_record_turn_state_attack = 6
    }
    /// <summary>
    /// Members start at 1, so 0 names no key; any lookup table indexed by these values has an
    /// unused first slot.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_red_key")]
    public enum e_red_key
    {

        [global::ProtoBuf.ProtoEnum(Name = @"mail", Value = 1)]
        mail = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"friend_apply", Value = 2)]
        friend_apply = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"daily_task", Value = 3)]
        daily_task = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"sign", Value = 4)]
        sign = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"exp_train", Value = 5)]
        exp_train = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"achieve", Value = 6)]
        achieve = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"choose_get", Value = 7)]
        choose_get = 7
    }

    /// <summary>
    /// Values run from 0 to 10 with no gaps, eleven members in all, and 0 (goods1) is the default,
    /// so an unset reward type reads as goods1.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_reward_type")]
    public enum e_reward_type
    {

        [global::ProtoBuf.ProtoEnum(Name = @"goods1", Value = 0)]
        goods1 = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"gold1", Value = 1)]
        gold1 = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"lingshi1", Value = 2)]
        lingshi1 = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"exp1", Value = 3)]
        exp1 = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"partner1", Value = 4)]
        partner1 = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"pet1", Value = 5)]
        pet1 = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"trump1", Value = 6)]
        trump1 = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"score1", Value = 7)]
        score1 = 7,

        [global::ProtoBuf.ProtoEnum(Name = @"partner_exp1", Value = 8)]
        partner_exp1 = 8,

        [global::ProtoBuf.ProtoEnum(Name = @"major1", Value = 9)]
        major1 = 9,

        [global::ProtoBuf.ProtoEnum(Name = @"energy1", Value = 10)]
        energy1 = 10
    }

    /// <summary>
    /// Values run from 0 to 3 in declared order, so an unset field reads as not_finish.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_task_reward_state")]
    public enum e_task_reward_state
    {

        [global::ProtoBuf.ProtoEnum(Name = @"not_finish", Value = 0)]
        not_finish = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"finish_not_reward", Value = 1)]
        finish_not_reward = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"reward", Value = 2)]
        reward = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"expired", Value = 3)]
        expired = 3
    }

    /// <summary>
    /// The 0 value is a named none state, so a default field does not land on any of the four other
    /// states.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_task_state")]
    public enum e_task_state
    {

        [global::ProtoBuf.ProtoEnum(Name = @"task_state_none", Value = 0)]
        task_state_none = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"not_received", Value = 1)]
        not_received = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"not_accepted", Value = 2)]
        not_accepted = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"not_completed", Value = 3)]
        not_completed = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"completed", Value = 4)]
        completed = 4
    }

    /// <summary>
    /// Values run from 0 to 6 with no gaps, and 0 is the named none value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"e_trail_event_type")]
    public enum e_trail_event_type
    {

        [global::ProtoBuf.ProtoEnum(Name = @"e_trail_event_type_none", Value = 0)]
        e_trail_event_type_none = 0,

        [global::ProtoBuf.ProtoEnum(Name = @"kill_small", Value = 1)]
        kill_small = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"kill_boss", Value = 2)]
        kill_boss = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"buji", Value = 3)]
        buji = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"jiachi", Value = 4)]
        jiachi = 4,

        [global::ProtoBuf.ProtoEnum(Name = @"shangren", Value = 5)]
        shangren = 5,

        [global::ProtoBuf.ProtoEnum(Name = @"jiejie", Value = 6)]
        jiejie = 6
    }

    /// <summary>
    /// Members are declared out of numeric order and 0 and 4 have no name. Enum.GetValues sorts by
    /// value, giving sign, group, match, end and then unknown, and a received 4 or 0 prints as a
    /// bare number.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"realtime_pvp_state")]
    public enum realtime_pvp_state
    {

        /// <summary>
        /// Although it is declared first, this member holds the highest value, 6, not 0, so it is
        /// not the default for this type.
        /// </summary>
        [global::ProtoBuf.ProtoEnum(Name = @"e_state_unknown", Value = 6)]
        e_state_unknown = 6,

        [global::ProtoBuf.ProtoEnum(Name = @"e_state_sign", Value = 1)]
        e_state_sign = 1,

        [global::ProtoBuf.ProtoEnum(Name = @"e_state_group", Value = 2)]
        e_state_group = 2,

        [global::ProtoBuf.ProtoEnum(Name = @"e_state_match", Value = 3)]
        e_state_match = 3,

        [global::ProtoBuf.ProtoEnum(Name = @"e_state_end", Value = 5)]
        e_state_end = 5
    }

}

#pragma warning restore CS1591, CS0612, CS0618, CS3021, IDE1006

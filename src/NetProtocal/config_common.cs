/*
 * Declares the protobuf-net enums for attribute and currency keys, cost and detail kinds, draw and
 * limit kinds, result codes, donate and apply states, object kinds, partner attributes and
 * broadcast parameter kinds. Each ProtoContract Name equals its type name, and each ProtoEnum
 * repeats its member's name and number. Protobuf writes an enum as the varint of its number, so
 * the numbers are what encoded data holds: renumbering a member changes what old data decodes to,
 * while a C#-only rename does not. Names recur across types with different numbers, so an int cast
 * cannot carry a value between enums.
 */
using ProtoBuf;

namespace NetProtocal
{
  /// <summary>
  /// The numbers run from 0 to 21 without a gap, so the 22 members cover every value in that range,
  /// and an array of length 22 indexed by the cast value has one slot for each member.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_attr_type")]
  public enum e_attr_type
  {
            
    /// <summary>
    /// Any e_attr_type field that is never assigned reads as attr_type, since 0 is the default of
    /// every C# enum.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"attr_type", Value=0)]
    attr_type = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"att", Value=1)]
    att = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"def", Value=2)]
    def = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"hp", Value=3)]
    hp = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"speed", Value=4)]
    speed = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"crit", Value=5)]
    crit = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"anti_crit", Value=6)]
    anti_crit = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"crit_hurt", Value=7)]
    crit_hurt = 7,
            
    [global::ProtoBuf.ProtoEnum(Name=@"hit", Value=8)]
    hit = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"dodge", Value=9)]
    dodge = 9,
            
    /// <summary>
    /// The three rate members take 10 to 12, exactly 9 above att, def and hp at 1 to 3; nothing in
    /// this code links the two groups beyond that spacing.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"att_rate", Value=10)]
    att_rate = 10,
            
    [global::ProtoBuf.ProtoEnum(Name=@"def_rate", Value=11)]
    def_rate = 11,
            
    [global::ProtoBuf.ProtoEnum(Name=@"hp_rate", Value=12)]
    hp_rate = 12,
            
    [global::ProtoBuf.ProtoEnum(Name=@"add_hurt_fixed", Value=13)]
    add_hurt_fixed = 13,
            
    [global::ProtoBuf.ProtoEnum(Name=@"add_hurt_rate", Value=14)]
    add_hurt_rate = 14,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reduce_hurt_fixed", Value=15)]
    reduce_hurt_fixed = 15,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reduce_hurt_rate", Value=16)]
    reduce_hurt_rate = 16,
            
    [global::ProtoBuf.ProtoEnum(Name=@"add_heal_rate", Value=17)]
    add_heal_rate = 17,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reduce_heal_rate", Value=18)]
    reduce_heal_rate = 18,
            
    [global::ProtoBuf.ProtoEnum(Name=@"add_beheal_rate", Value=19)]
    add_beheal_rate = 19,
            
    [global::ProtoBuf.ProtoEnum(Name=@"dec_beheal_rate", Value=20)]
    dec_beheal_rate = 20,
            
    /// <summary>
    /// The next unused number is 22; giving a new member any of 0 to 21 would make previously
    /// encoded data decode as a different attribute.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"add_heal_fixed", Value=21)]
    add_heal_fixed = 21
  }
  
  /// <summary>
  /// There are 10 members with the values 0, 3, 4, 5, 8, 9, 10, 12, 13 and 14, so 1, 2, 6, 7 and 11
  /// have no name. A cast such as (attr_key)6 still compiles and holds 6, but Enum.IsDefined
  /// returns false for it.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"attr_key")]
  public enum attr_key
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"attr_key_none", Value=0)]
    attr_key_none = 0,
            
    /// <summary>
    /// gold is 3 here, but 4 in e_detail_type, where 3 means lingshi instead, so an attr_key passed
    /// through an int cast would turn gold into lingshi.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"gold", Value=3)]
    gold = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"major_id", Value=4)]
    major_id = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"pet_unique_id", Value=5)]
    pet_unique_id = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"energy", Value=8)]
    energy = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"lv", Value=9)]
    lv = 9,
            
    [global::ProtoBuf.ProtoEnum(Name=@"exp", Value=10)]
    exp = 10,
            
    [global::ProtoBuf.ProtoEnum(Name=@"lingshi", Value=12)]
    lingshi = 12,
            
    /// <summary>
    /// spell 13 and super_spell 14 sit 7 above their e_detail_type values of 6 and 7, whereas gold
    /// is 1 below and lingshi 9 above. No single offset converts between the two enums, so any
    /// mapping has to go name by name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"spell", Value=13)]
    spell = 13,
            
    [global::ProtoBuf.ProtoEnum(Name=@"super_spell", Value=14)]
    super_spell = 14
  }
  
  /// <summary>
  /// This type has no member at 0. A default e_cost_type holds 0, which names no member, and
  /// ToString returns "0". The order also differs from attr_key, where gold is 3 and lingshi is 12,
  /// while here lingshi1 is 1 and gold1 is 2.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_cost_type")]
  public enum e_cost_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"lingshi1", Value=1)]
    lingshi1 = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"gold1", Value=2)]
    gold1 = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"rmb1", Value=3)]
    rmb1 = 3
  }
  
  /// <summary>
  /// The values run without a gap from 1 to 7, and there is no member at 0, so an unassigned field
  /// is not any of these kinds.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_detail_type")]
  public enum e_detail_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"goods", Value=1)]
    goods = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"major_skin", Value=2)]
    major_skin = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"lingshi", Value=3)]
    lingshi = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"gold", Value=4)]
    gold = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"partner_skin", Value=5)]
    partner_skin = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"spell", Value=6)]
    spell = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"super_spell", Value=7)]
    super_spell = 7
  }
  
  /// <summary>
  /// Only the values 1 and 10 are defined, so Enum.GetValues yields two entries, and a value
  /// between them such as 5 is undefined even though it lies inside the range. Both numbers fit in
  /// a one-byte varint.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"draw_type")]
  public enum draw_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"draw_one", Value=1)]
    draw_one = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"draw_ten", Value=10)]
    draw_ten = 10
  }
  
  /// <summary>
  /// The values run from 1 to 3 with nothing at 0, so (e_limit_num_type)0 prints as "0" rather than
  /// as a name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_limit_num_type")]
  public enum e_limit_num_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"never", Value=1)]
    never = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"daily", Value=2)]
    daily = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"forever", Value=3)]
    forever = 3
  }
  
  /// <summary>
  /// lv is 1 here and in e_partner_attr, but 9 in attr_key, so values of the same name are not
  /// interchangeable across these types.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_limit")]
  public enum e_limit
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"lv", Value=1)]
    lv = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"vip_lv", Value=2)]
    vip_lv = 2
  }
  
  /// <summary>
  /// The result codes fall into a small general group, 0 to 21, and then blocks at 1001 and above
  /// in which each block's members share a name prefix. Every block is contiguous except for the
  /// gap at 3101, but the blocks do not all start on a round hundred. 1401, 1601, 2801 and 2901
  /// start their blocks, so 1400, 1600, 2800 and 2900 have no name.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_code")]
  public enum e_code
  {
            
    /// <summary>
    /// Since none is 0 and ok is 1, a code that is never set reads as none, not as ok. Every error
    /// code is nonzero, so a success test has to compare with ok: testing code != none would also
    /// pass every error.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"none", Value=0)]
    none = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"ok", Value=1)]
    ok = 1,
            
    /// <summary>
    /// In the general group, 7 and 16 are unused, so Enum.IsDefined returns false for a code of 7
    /// or 16 even though both lie between defined values.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_gold_not_enough", Value=2)]
    e_gold_not_enough = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_lv_not_enough", Value=3)]
    e_lv_not_enough = 3,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_not_exist", Value=4)]
    e_goods_not_exist = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_scene_not_exist", Value=5)]
    e_scene_not_exist = 5,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_full_goods_cell", Value=6)]
    e_full_goods_cell = 6,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_vip_lv_not_enough", Value=8)]
    e_vip_lv_not_enough = 8,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_config_error", Value=9)]
    e_config_error = 9,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exception", Value=10)]
    e_exception = 10,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_not_enough", Value=11)]
    e_goods_not_enough = 11,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_num_less_zero", Value=12)]
    e_num_less_zero = 12,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_lock", Value=13)]
    e_lock = 13,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_use_type_error", Value=14)]
    e_goods_use_type_error = 14,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_num_overflow", Value=15)]
    e_num_overflow = 15,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_lingshi_not_enough", Value=17)]
    e_lingshi_not_enough = 17,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_energy_not_enough", Value=18)]
    e_energy_not_enough = 18,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_spell_not_enough", Value=19)]
    e_spell_not_enough = 19,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_super_spell_not_enough", Value=20)]
    e_super_spell_not_enough = 20,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_player_score_not_enough", Value=21)]
    e_player_score_not_enough = 21,
            
    /// <summary>
    /// This is the first code above 127, and the codes from here on need two varint bytes. 1001 in
    /// binary is 1111101001. Its low seven bits 1101001 become 0x69, which with the continuation
    /// bit is 0xE9. The remaining 1001 &gt;&gt; 7 = 7 becomes 0x07, so it encodes as E9 07.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_sense_nick", Value=1001)]
    e_sense_nick = 1001,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_user_not_found", Value=1002)]
    e_user_not_found = 1002,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_be_ban", Value=1003)]
    e_be_ban = 1003,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_login_timeout", Value=1004)]
    e_login_timeout = 1004,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_user_have_register", Value=1005)]
    e_user_have_register = 1005,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_nick_have_exists", Value=1006)]
    e_nick_have_exists = 1006,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_nick_len_error", Value=1007)]
    e_nick_len_error = 1007,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_nick_illegal", Value=1008)]
    e_nick_illegal = 1008,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_sign_error", Value=1009)]
    e_sign_error = 1009,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_main_node_error", Value=1010)]
    e_main_node_error = 1010,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_accname_error", Value=1011)]
    e_accname_error = 1011,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_network_timeout", Value=1012)]
    e_network_timeout = 1012,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trump_not_exists", Value=1200)]
    e_trump_not_exists = 1200,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_only_can_swallow_trump", Value=1201)]
    e_only_can_swallow_trump = 1201,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trump_have_equip", Value=1202)]
    e_trump_have_equip = 1202,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_only_can_equip_trump", Value=1203)]
    e_only_can_equip_trump = 1203,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trump_have_not_equip", Value=1204)]
    e_trump_have_not_equip = 1204,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_cannot_sell", Value=1205)]
    e_goods_cannot_sell = 1205,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_cannot_use", Value=1206)]
    e_goods_cannot_use = 1206,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_cannot_batch_use", Value=1207)]
    e_goods_cannot_batch_use = 1207,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_need_goods_not_enough", Value=1208)]
    e_need_goods_not_enough = 1208,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_task_not_finish", Value=1300)]
    e_task_not_finish = 1300,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_task_have_reward", Value=1301)]
    e_task_have_reward = 1301,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_task_secret_have_reward", Value=1302)]
    e_task_secret_have_reward = 1302,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_task_active_have_reward", Value=1303)]
    e_task_active_have_reward = 1303,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_task_active_not_enough", Value=1304)]
    e_task_active_not_enough = 1304,
            
    /// <summary>
    /// This block starts at 1401, not 1400, in the same way as the 1601 block below; the round
    /// numbers before them are undefined.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_partner_not_exists", Value=1401)]
    e_partner_not_exists = 1401,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_goods_lingshi_not_enough", Value=1402)]
    e_goods_lingshi_not_enough = 1402,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_partner_up_star_material_not_enough", Value=1403)]
    e_partner_up_star_material_not_enough = 1403,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_partner_have_wake", Value=1404)]
    e_partner_have_wake = 1404,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_partner_wake_goods_not_enough", Value=1405)]
    e_partner_wake_goods_not_enough = 1405,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_partner_skin_not_exists", Value=1406)]
    e_partner_skin_not_exists = 1406,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_up_star_not_max_lv", Value=1407)]
    e_up_star_not_max_lv = 1407,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_pet_have_equip", Value=1500)]
    e_pet_have_equip = 1500,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_pet_not_exists", Value=1501)]
    e_pet_not_exists = 1501,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_major_not_exists", Value=1601)]
    e_major_not_exists = 1601,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_major_have_equip", Value=1602)]
    e_major_have_equip = 1602,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_major_skill_not_unlock", Value=1603)]
    e_major_skill_not_unlock = 1603,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_major_skill_have_equip", Value=1604)]
    e_major_skill_have_equip = 1604,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_major_skin_not_exists", Value=1605)]
    e_major_skin_not_exists = 1605,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_not_exists", Value=1700)]
    e_trial_not_exists = 1700,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_partner_limit", Value=1701)]
    e_trial_partner_limit = 1701,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_partner_lv_not_enough", Value=1702)]
    e_trial_partner_lv_not_enough = 1702,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_box_have_reward", Value=1703)]
    e_trial_box_have_reward = 1703,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_event_have_not_finish", Value=1704)]
    e_trial_event_have_not_finish = 1704,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_need_seal", Value=1705)]
    e_trial_need_seal = 1705,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_not_need_seal", Value=1706)]
    e_trial_not_need_seal = 1706,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_have_not_finish", Value=1707)]
    e_trial_have_not_finish = 1707,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_shop_buy_empty", Value=1708)]
    e_trial_shop_buy_empty = 1708,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_shop_item_buy", Value=1709)]
    e_trial_shop_item_buy = 1709,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_score_not_enough", Value=1710)]
    e_trial_score_not_enough = 1710,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_seal_not_enough", Value=1711)]
    e_trial_seal_not_enough = 1711,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_role_failure", Value=1712)]
    e_trial_role_failure = 1712,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_role_hp_full", Value=1713)]
    e_trial_role_hp_full = 1713,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_recover_not_enough", Value=1714)]
    e_trial_recover_not_enough = 1714,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_trial_event_have_finish", Value=1715)]
    e_trial_event_have_finish = 1715,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_compose_partner_goods_not_enough", Value=1800)]
    e_compose_partner_goods_not_enough = 1800,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_compose_partner_not_enough", Value=1801)]
    e_compose_partner_not_enough = 1801,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_compose_trump_not_enough", Value=1802)]
    e_compose_trump_not_enough = 1802,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_rob_not_open", Value=1900)]
    e_mcity_rob_not_open = 1900,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_avatar_is_exist", Value=1901)]
    e_mcity_avatar_is_exist = 1901,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_rob_list_refresh_limit", Value=1902)]
    e_mcity_rob_list_refresh_limit = 1902,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_rob_times_not_enough", Value=1903)]
    e_mcity_rob_times_not_enough = 1903,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_goods_fragment_not_enough", Value=1904)]
    e_mcity_goods_fragment_not_enough = 1904,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_have_rob", Value=1905)]
    e_mcity_have_rob = 1905,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_have_online", Value=1906)]
    e_mcity_have_online = 1906,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_win_rob_empty", Value=1907)]
    e_mcity_win_rob_empty = 1907,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_log_not_exists", Value=1908)]
    e_mcity_log_not_exists = 1908,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_mcity_goods_fragment_full", Value=1909)]
    e_mcity_goods_fragment_full = 1909,
            
    /// <summary>
    /// A block can hold a single code, as 2000 here and 2100, 2901 and 3000 further on do, so
    /// neighbouring numbers such as 2001 are undefined.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_mail_not_found", Value=2000)]
    e_mail_not_found = 2000,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_energy_max_buy_count", Value=2100)]
    e_energy_max_buy_count = 2100,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonderland_not_exists", Value=2200)]
    e_wonderland_not_exists = 2200,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonderland_partner_limit", Value=2201)]
    e_wonderland_partner_limit = 2201,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonderland_partner_lv_not_enough", Value=2202)]
    e_wonderland_partner_lv_not_enough = 2202,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonderland_pass_rewarded", Value=2203)]
    e_wonderland_pass_rewarded = 2203,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonder_land_not_triggered", Value=2204)]
    e_wonder_land_not_triggered = 2204,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_wonderland_box_opened", Value=2205)]
    e_wonderland_box_opened = 2205,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_version_error", Value=2500)]
    e_version_error = 2500,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_max_num", Value=2501)]
    e_max_num = 2501,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_time_incorrect", Value=2502)]
    e_time_incorrect = 2502,
            
    /// <summary>
    /// The dungeon codes run without a gap from 2801 to 2811, and 2800 is not defined.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_locked", Value=2801)]
    e_dungeon_locked = 2801,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_not_open", Value=2802)]
    e_dungeon_not_open = 2802,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_max_pos", Value=2803)]
    e_dungeon_max_pos = 2803,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_pos_incorrect", Value=2804)]
    e_dungeon_pos_incorrect = 2804,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_not_found", Value=2805)]
    e_dungeon_not_found = 2805,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_partner_max", Value=2806)]
    e_dungeon_partner_max = 2806,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_partner_pos_incorrect", Value=2807)]
    e_dungeon_partner_pos_incorrect = 2807,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_failed", Value=2808)]
    e_dungeon_failed = 2808,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_unlock_next", Value=2809)]
    e_dungeon_unlock_next = 2809,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_challenge_count_not_enough", Value=2810)]
    e_dungeon_challenge_count_not_enough = 2810,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_dungeon_buy_count_max", Value=2811)]
    e_dungeon_buy_count_max = 2811,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_draw_pool_not_found", Value=2901)]
    e_draw_pool_not_found = 2901,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_sign_signed", Value=3000)]
    e_sign_signed = 3000,
            
    /// <summary>
    /// The next code is 3102, so 3101 has no name: casting 3101 gives an e_code value whose
    /// ToString is "3101".
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_nickname_not_exists", Value=3100)]
    e_nickname_not_exists = 3100,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_is_my_friend", Value=3102)]
    e_is_my_friend = 3102,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_friend_full_cannot_apply", Value=3103)]
    e_friend_full_cannot_apply = 3103,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_friend_donate_times_full", Value=3104)]
    e_friend_donate_times_full = 3104,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_friend_have_donate", Value=3105)]
    e_friend_have_donate = 3105,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exp_train_pos_no_partner", Value=3200)]
    e_exp_train_pos_no_partner = 3200,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exp_train_locked", Value=3201)]
    e_exp_train_locked = 3201,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exp_training_partner", Value=3202)]
    e_exp_training_partner = 3202,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exp_train_already_unlock", Value=3203)]
    e_exp_train_already_unlock = 3203,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_exp_train_config_not_found", Value=3204)]
    e_exp_train_config_not_found = 3204,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_buy_times_limit", Value=3300)]
    e_arena_buy_times_limit = 3300,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_have_times", Value=3301)]
    e_arena_have_times = 3301,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_data_expired", Value=3302)]
    e_arena_data_expired = 3302,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_first_reward_have_reward", Value=3303)]
    e_arena_first_reward_have_reward = 3303,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_first_reward_not_reach", Value=3304)]
    e_arena_first_reward_not_reach = 3304,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_bought", Value=3305)]
    e_arena_bought = 3305,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_refresh_cost_not_enough", Value=3306)]
    e_arena_refresh_cost_not_enough = 3306,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_not_enough", Value=3307)]
    e_score_not_enough = 3307,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_player_rank_data_expired", Value=3308)]
    e_arena_player_rank_data_expired = 3308,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_challenge_times_not_enough", Value=3309)]
    e_arena_challenge_times_not_enough = 3309,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_in_refresh_cd", Value=3310)]
    e_arena_in_refresh_cd = 3310,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_challenge_rank_change", Value=3311)]
    e_arena_challenge_rank_change = 3311,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_arena_challenge_camp_change", Value=3312)]
    e_arena_challenge_camp_change = 3312,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_locked", Value=3400)]
    e_score_match_locked = 3400,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_not_sign_state", Value=3401)]
    e_score_match_not_sign_state = 3401,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_signed_up", Value=3402)]
    e_score_match_signed_up = 3402,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_not_match_state", Value=3403)]
    e_score_not_match_state = 3403,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_player_state", Value=3404)]
    e_score_match_player_state = 3404,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_player_unsigned", Value=3405)]
    e_score_match_player_unsigned = 3405,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_count_not_enough", Value=3406)]
    e_score_match_count_not_enough = 3406,
            
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_punish_time", Value=3407)]
    e_score_match_punish_time = 3407,
            
    /// <summary>
    /// 3408 is the largest result code, and it ends the 3400 to 3408 block, which has no gaps.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"e_score_match_pos_incorrect", Value=3408)]
    e_score_match_pos_incorrect = 3408
  }
  
  /// <summary>
  /// The values run from 0 to 3 without a gap, so an unassigned e_donate_state reads as
  /// default_donate.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_donate_state")]
  public enum e_donate_state
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"default_donate", Value=0)]
    default_donate = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"have_donate", Value=1)]
    have_donate = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"can_donate", Value=2)]
    can_donate = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"all_donate", Value=3)]
    all_donate = 3
  }
  
  /// <summary>
  /// The values are 1 to 3, with nothing at 0. partner is 2 here but 1 in e_broadcast_param_type,
  /// so an object kind must not be passed as a broadcast parameter kind by cast.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_obj_type")]
  public enum e_obj_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"major", Value=1)]
    major = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"partner", Value=2)]
    partner = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"monster", Value=3)]
    monster = 3
  }
  
  /// <summary>
  /// Here success is 0, so an unassigned e_apply_code reads as reply_success. In e_code, 0 is none
  /// and success is ok at 1, so the two types cannot share one numeric success check.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_apply_code")]
  public enum e_apply_code
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"reply_success", Value=0)]
    reply_success = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reply_my_friend_full", Value=1)]
    reply_my_friend_full = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reply_friend_full", Value=2)]
    reply_friend_full = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"reply_exception", Value=3)]
    reply_exception = 3
  }
  
  /// <summary>
  /// The values run from 0 to 5 without a gap. lv is 1 and exp 5 here, against 9 and 10 in
  /// attr_key, so partner attributes and player keys use separate numbering.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_partner_attr")]
  public enum e_partner_attr
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"partner_attr_none", Value=0)]
    partner_attr_none = 0,
            
    [global::ProtoBuf.ProtoEnum(Name=@"lv", Value=1)]
    lv = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"star", Value=2)]
    star = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"skin", Value=3)]
    skin = 3,
            
    /// <summary>
    /// The @ lets the C# keyword lock serve as an identifier and is not part of the member's name,
    /// so ToString returns "lock", which matches the ProtoEnum Name.
    /// </summary>
    [global::ProtoBuf.ProtoEnum(Name=@"lock", Value=4)]
    @lock = 4,
            
    [global::ProtoBuf.ProtoEnum(Name=@"exp", Value=5)]
    exp = 5
  }
  
  /// <summary>
  /// Only 1, 2 and 10 are defined, so 3 to 9 are undefined. goods is 2 here but 1 in e_detail_type,
  /// and partner is 1 here but 2 in e_obj_type.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"e_broadcast_param_type")]
  public enum e_broadcast_param_type
  {
            
    [global::ProtoBuf.ProtoEnum(Name=@"partner", Value=1)]
    partner = 1,
            
    [global::ProtoBuf.ProtoEnum(Name=@"goods", Value=2)]
    goods = 2,
            
    [global::ProtoBuf.ProtoEnum(Name=@"normal", Value=10)]
    normal = 10
  }

}

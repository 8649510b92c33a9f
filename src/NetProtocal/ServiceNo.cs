/*
 * Assigns each message kind a fixed integer code and marks the enum as a protobuf-net contract. A
 * code therefore travels as a protobuf enum number, and the ProtoEnum Name is the label
 * protobuf-net uses for it when it describes the schema. Codes are grouped in blocks of one
 * thousand, one block per feature, so integer division by 1000 finds a code's block: 19029 / 1000
 * = 19, the 19000 block. Most entries come in c2s_ and s2c_ pairs that share a suffix and sit on
 * consecutive numbers. Some s2c_ or c2s_ entries stand alone, and a few pairs run in the opposite
 * order, so the number alone does not tell which side of a pair a code is. The enum holds no
 * logic; what has to be kept is that each number stays unique and unchanged.
 */
using ProtoBuf;

namespace NetProtocal {
    
    /// <summary>
    /// The contract name is spelled the same as the C# type name. A schema written from this type
    /// names the enum serviceNo, and renaming only the C# type leaves this contract name as written
    /// here.
    /// </summary>
    [ProtoContract(Name = @"serviceNo")]
    public enum serviceNo {
        /// <summary>
        /// Zero is what default(serviceNo) gives, and what an unassigned serviceNo field or array
        /// slot holds. An uninitialised code therefore reads as none rather than as a real message,
        /// and protobuf also treats zero as an enum field's default value.
        /// </summary>
        [ProtoEnum(Name = @"none", Value = 0)] none = 0,
        /// <summary>
        /// The 10000 block starts here. In every entry of the enum, the ProtoEnum Value repeats the
        /// C# constant and the ProtoEnum Name repeats the member name. Keep both equal when adding
        /// members, so that whichever one a serializer or reader consults gives the same number and
        /// label. In this block each c2s_ entry takes an even number and its s2c_ partner the next
        /// odd one. For example, c2s_register is 10002 and s2c_register is 10003.
        /// </summary>
        [ProtoEnum(Name = @"c2s_login", Value = 10000)] c2s_login = 10000,
        [ProtoEnum(Name = @"s2c_login", Value = 10001)] s2c_login = 10001,
        [ProtoEnum(Name = @"c2s_register", Value = 10002)] c2s_register = 10002,
        [ProtoEnum(Name = @"s2c_register", Value = 10003)] s2c_register = 10003,
        [ProtoEnum(Name = @"c2s_get_login_host", Value = 10004)] c2s_get_login_host = 10004,
        /// <summary>
        /// s2c_get_login_host, 10005, is the last code of the 10000 block. The next member jumps to
        /// 11000, which leaves 10006 through 10999 free for this feature.
        /// </summary>
        [ProtoEnum(Name = @"s2c_get_login_host", Value = 10005)] s2c_get_login_host = 10005,
        /// <summary>
        /// The 11000 block opens with a pair but then mixes in standalone s2c_ codes, so the parity
        /// of a c2s_ code means nothing here. c2s_heart_check is the even 11004, but c2s_red_tip is
        /// the odd 11007, because the lone s2c_reward_info took 11006.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_player_info", Value = 11000)] c2s_get_player_info = 11000,
        [ProtoEnum(Name = @"s2c_get_player_info", Value = 11001)] s2c_get_player_info = 11001,
        /// <summary>
        /// s2c_refresh_player_attr and s2c_update_score have no c2s_ namesake anywhere in the enum.
        /// They occupy 11002 and 11003 on their own, which pushes the next pair to 11004 and 11005.
        /// </summary>
        [ProtoEnum(Name = @"s2c_refresh_player_attr", Value = 11002)] s2c_refresh_player_attr = 11002,
        [ProtoEnum(Name = @"s2c_update_score", Value = 11003)] s2c_update_score = 11003,
        [ProtoEnum(Name = @"c2s_heart_check", Value = 11004)] c2s_heart_check = 11004,
        [ProtoEnum(Name = @"s2c_heart_check", Value = 11005)] s2c_heart_check = 11005,
        [ProtoEnum(Name = @"s2c_reward_info", Value = 11006)] s2c_reward_info = 11006,
        [ProtoEnum(Name = @"c2s_red_tip", Value = 11007)] c2s_red_tip = 11007,
        [ProtoEnum(Name = @"s2c_red_tip", Value = 11008)] s2c_red_tip = 11008,
        /// <summary>
        /// s2c_update_red_tip, 11009, shares its suffix root with the 11007/11008 pair but has no
        /// c2s_ partner of its own. The standalone refresh codes that follow, 11010, 11011 and
        /// later 11018, are not adjacent, so a search by number range misses some of them.
        /// </summary>
        [ProtoEnum(Name = @"s2c_update_red_tip", Value = 11009)] s2c_update_red_tip = 11009,
        [ProtoEnum(Name = @"s2c_five_refresh", Value = 11010)] s2c_five_refresh = 11010,
        [ProtoEnum(Name = @"s2c_21_refresh", Value = 11011)] s2c_21_refresh = 11011,
        /// <summary>
        /// From here to 11017 the block returns to c2s_/s2c_ pairs on odd/even numbers. For
        /// example, c2s_game_loaded is 11012 and s2c_game_loaded is 11013, and c2s_buy_energy is
        /// 11016 and s2c_buy_energy is 11017.
        /// </summary>
        [ProtoEnum(Name = @"c2s_game_loaded", Value = 11012)] c2s_game_loaded = 11012,
        [ProtoEnum(Name = @"s2c_game_loaded", Value = 11013)] s2c_game_loaded = 11013,
        [ProtoEnum(Name = @"c2s_get_buy_energy_count", Value = 11014)] c2s_get_buy_energy_count = 11014,
        [ProtoEnum(Name = @"s2c_get_buy_energy_count", Value = 11015)] s2c_get_buy_energy_count = 11015,
        [ProtoEnum(Name = @"c2s_buy_energy", Value = 11016)] c2s_buy_energy = 11016,
        [ProtoEnum(Name = @"s2c_buy_energy", Value = 11017)] s2c_buy_energy = 11017,
        [ProtoEnum(Name = @"s2c_zero_refresh", Value = 11018)] s2c_zero_refresh = 11018,
        /// <summary>
        /// s2c_offline_code, 11019, is the highest code in the 11000 block. 11020 through 11999 are
        /// unassigned.
        /// </summary>
        [ProtoEnum(Name = @"s2c_offline_code", Value = 11019)] s2c_offline_code = 11019,
        /// <summary>
        /// The 12000 block opens with the goods list pair, 12000 and 12001. Two standalone s2c_
        /// codes, 12002 and 12003, then shift the remaining pairs so that each c2s_ entry lands on
        /// an even number again, from c2s_trump_up_lv at 12004 through c2s_goods_use at 12012.
        /// </summary>
        [ProtoEnum(Name = @"c2s_goods_list", Value = 12000)] c2s_goods_list = 12000,
        [ProtoEnum(Name = @"s2c_goods_list", Value = 12001)] s2c_goods_list = 12001,
        [ProtoEnum(Name = @"s2c_update_goods_list", Value = 12002)] s2c_update_goods_list = 12002,
        [ProtoEnum(Name = @"s2c_delete_goods", Value = 12003)] s2c_delete_goods = 12003,
        [ProtoEnum(Name = @"c2s_trump_up_lv", Value = 12004)] c2s_trump_up_lv = 12004,
        [ProtoEnum(Name = @"s2c_trump_up_lv", Value = 12005)] s2c_trump_up_lv = 12005,
        [ProtoEnum(Name = @"c2s_trump_equip", Value = 12006)] c2s_trump_equip = 12006,
        [ProtoEnum(Name = @"s2c_trump_equip", Value = 12007)] s2c_trump_equip = 12007,
        [ProtoEnum(Name = @"c2s_trump_unequip", Value = 12008)] c2s_trump_unequip = 12008,
        [ProtoEnum(Name = @"s2c_trump_unequip", Value = 12009)] s2c_trump_unequip = 12009,
        [ProtoEnum(Name = @"c2s_goods_sell", Value = 12010)] c2s_goods_sell = 12010,
        [ProtoEnum(Name = @"s2c_goods_sell", Value = 12011)] s2c_goods_sell = 12011,
        [ProtoEnum(Name = @"c2s_goods_use", Value = 12012)] c2s_goods_use = 12012,
        /// <summary>
        /// s2c_goods_use, 12013, ends the 12000 block, and 12014 through 12999 have no members.
        /// </summary>
        [ProtoEnum(Name = @"s2c_goods_use", Value = 12013)] s2c_goods_use = 12013,
        /// <summary>
        /// The 13000 block is the least regular block in its numbering. Pairs hold 13000 through
        /// 13005. Then come two c2s_ codes without adjacent replies, a pair at 13008/13009, and an
        /// s2c_ code for 13006 placed far down at 13018.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_daily_task_list", Value = 13000)] c2s_get_daily_task_list = 13000,
        [ProtoEnum(Name = @"s2c_get_daily_task_list", Value = 13001)] s2c_get_daily_task_list = 13001,
        [ProtoEnum(Name = @"c2s_task_daily_reward", Value = 13002)] c2s_task_daily_reward = 13002,
        [ProtoEnum(Name = @"s2c_task_daily_reward", Value = 13003)] s2c_task_daily_reward = 13003,
        [ProtoEnum(Name = @"c2s_task_secret_reward", Value = 13004)] c2s_task_secret_reward = 13004,
        [ProtoEnum(Name = @"s2c_task_secret_reward", Value = 13005)] s2c_task_secret_reward = 13005,
        /// <summary>
        /// c2s_save_pve_task is 13006, but its s2c_ namesake sits at 13018, twelve numbers later.
        /// Adding one to this request code gives 13007, which is c2s_update_pve_task, not a reply.
        /// </summary>
        [ProtoEnum(Name = @"c2s_save_pve_task", Value = 13006)] c2s_save_pve_task = 13006,
        /// <summary>
        /// c2s_update_pve_task has no s2c_ namesake in the enum.
        /// </summary>
        [ProtoEnum(Name = @"c2s_update_pve_task", Value = 13007)] c2s_update_pve_task = 13007,
        [ProtoEnum(Name = @"c2s_load_pve_task", Value = 13008)] c2s_load_pve_task = 13008,
        [ProtoEnum(Name = @"s2c_load_pve_task", Value = 13009)] s2c_load_pve_task = 13009,
        [ProtoEnum(Name = @"c2s_get_task_secret_reward", Value = 13010)] c2s_get_task_secret_reward = 13010,
        [ProtoEnum(Name = @"s2c_get_task_secret_reward", Value = 13011)] s2c_get_task_secret_reward = 13011,
        [ProtoEnum(Name = @"c2s_get_story_branch", Value = 13012)] c2s_get_story_branch = 13012,
        [ProtoEnum(Name = @"s2c_get_story_branch", Value = 13013)] s2c_get_story_branch = 13013,
        [ProtoEnum(Name = @"c2s_update_story_list", Value = 13014)] c2s_update_story_list = 13014,
        [ProtoEnum(Name = @"s2c_update_story_list", Value = 13015)] s2c_update_story_list = 13015,
        [ProtoEnum(Name = @"c2s_update_story_data_list", Value = 13016)] c2s_update_story_data_list = 13016,
        [ProtoEnum(Name = @"s2c_update_story_data_list", Value = 13017)] s2c_update_story_data_list = 13017,
        /// <summary>
        /// s2c_save_pve_task is listed after 13017 and numbered 13018, yet it pairs by name with
        /// c2s_save_pve_task at 13006. Members are ordered by number, not by pair, so a new entry
        /// for this block goes after the highest code in use, 13020.
        /// </summary>
        [ProtoEnum(Name = @"s2c_save_pve_task", Value = 13018)] s2c_save_pve_task = 13018,
        [ProtoEnum(Name = @"c2s_task_daily_active_reward", Value = 13019)] c2s_task_daily_active_reward = 13019,
        /// <summary>
        /// s2c_task_daily_active_reward, 13020, is the last code in the 13000 block. 13021 through
        /// 13999 are free.
        /// </summary>
        [ProtoEnum(Name = @"s2c_task_daily_active_reward", Value = 13020)] s2c_task_daily_active_reward = 13020,
        /// <summary>
        /// In the 14000 block, pairs with even c2s_ codes run from 14000 to 14009. The standalone
        /// s2c_partner_change_notice at 14010 then makes c2s_partner_lock land on the odd 14011,
        /// with its reply at 14012.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_partner_list", Value = 14000)] c2s_get_partner_list = 14000,
        [ProtoEnum(Name = @"s2c_get_partner_list", Value = 14001)] s2c_get_partner_list = 14001,
        [ProtoEnum(Name = @"c2s_partner_up_star", Value = 14002)] c2s_partner_up_star = 14002,
        [ProtoEnum(Name = @"s2c_partner_up_star", Value = 14003)] s2c_partner_up_star = 14003,
        [ProtoEnum(Name = @"c2s_partner_up_lv", Value = 14004)] c2s_partner_up_lv = 14004,
        [ProtoEnum(Name = @"s2c_partner_up_lv", Value = 14005)] s2c_partner_up_lv = 14005,
        [ProtoEnum(Name = @"c2s_partner_wake", Value = 14006)] c2s_partner_wake = 14006,
        [ProtoEnum(Name = @"s2c_partner_wake", Value = 14007)] s2c_partner_wake = 14007,
        [ProtoEnum(Name = @"c2s_partner_switch_skin", Value = 14008)] c2s_partner_switch_skin = 14008,
        [ProtoEnum(Name = @"s2c_partner_switch_skin", Value = 14009)] s2c_partner_switch_skin = 14009,
        [ProtoEnum(Name = @"s2c_partner_change_notice", Value = 14010)] s2c_partner_change_notice = 14010,
        [ProtoEnum(Name = @"c2s_partner_lock", Value = 14011)] c2s_partner_lock = 14011,
        [ProtoEnum(Name = @"s2c_partner_lock", Value = 14012)] s2c_partner_lock = 14012,
        /// <summary>
        /// From 14013 to 14016 the block has only standalone s2c_ notices. s2c_partner_del_ids,
        /// 14016, is its highest code.
        /// </summary>
        [ProtoEnum(Name = @"s2c_update_partner_notice", Value = 14013)] s2c_update_partner_notice = 14013,
        [ProtoEnum(Name = @"s2c_update_partner_skill_notice", Value = 14014)] s2c_update_partner_skill_notice = 14014,
        [ProtoEnum(Name = @"s2c_partner_add_skin", Value = 14015)] s2c_partner_add_skin = 14015,
        [ProtoEnum(Name = @"s2c_partner_del_ids", Value = 14016)] s2c_partner_del_ids = 14016,
        /// <summary>
        /// The 15000 block alternates pairs and lone notices. The pairs are 15000/15001 and
        /// 15002/15003, then the lone s2c_add_pet_notice at 15004. c2s_pet_up_lv and its reply
        /// follow at 15005/15006, and the lone s2c_update_pet_lv_exp closes the block at 15007.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_pet_list", Value = 15000)] c2s_get_pet_list = 15000,
        [ProtoEnum(Name = @"s2c_get_pet_list", Value = 15001)] s2c_get_pet_list = 15001,
        [ProtoEnum(Name = @"c2s_pet_switch", Value = 15002)] c2s_pet_switch = 15002,
        [ProtoEnum(Name = @"s2c_pet_switch", Value = 15003)] s2c_pet_switch = 15003,
        [ProtoEnum(Name = @"s2c_add_pet_notice", Value = 15004)] s2c_add_pet_notice = 15004,
        [ProtoEnum(Name = @"c2s_pet_up_lv", Value = 15005)] c2s_pet_up_lv = 15005,
        [ProtoEnum(Name = @"s2c_pet_up_lv", Value = 15006)] s2c_pet_up_lv = 15006,
        [ProtoEnum(Name = @"s2c_update_pet_lv_exp", Value = 15007)] s2c_update_pet_lv_exp = 15007,
        /// <summary>
        /// In the 16000 block, c2s_ codes are even for the first three pairs, 16000 through 16005.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_major_list", Value = 16000)] c2s_get_major_list = 16000,
        [ProtoEnum(Name = @"s2c_get_major_list", Value = 16001)] s2c_get_major_list = 16001,
        [ProtoEnum(Name = @"c2s_major_switch", Value = 16002)] c2s_major_switch = 16002,
        [ProtoEnum(Name = @"s2c_major_switch", Value = 16003)] s2c_major_switch = 16003,
        [ProtoEnum(Name = @"c2s_major_skill_switch", Value = 16004)] c2s_major_skill_switch = 16004,
        [ProtoEnum(Name = @"s2c_major_skill_switch", Value = 16005)] s2c_major_skill_switch = 16005,
        /// <summary>
        /// No member has the value 16006, so the enum skips from 16005 to 16007 inside this block.
        /// Enum.IsDefined(typeof(serviceNo), 16006) returns false. A loop over consecutive numbers
        /// from 16000 meets that undefined value before reaching s2c_add_major.
        /// </summary>
        [ProtoEnum(Name = @"s2c_add_major", Value = 16007)] s2c_add_major = 16007,
        [ProtoEnum(Name = @"s2c_major_add_skin", Value = 16008)] s2c_major_add_skin = 16008,
        /// <summary>
        /// After the lone s2c_major_add_skin at 16008, the switch-skin pair starts on the odd
        /// 16009. s2c_major_equip_skin, 16011, then stands alone as the highest code of the block.
        /// </summary>
        [ProtoEnum(Name = @"c2s_major_switch_skin", Value = 16009)] c2s_major_switch_skin = 16009,
        [ProtoEnum(Name = @"s2c_major_switch_skin", Value = 16010)] s2c_major_switch_skin = 16010,
        [ProtoEnum(Name = @"s2c_major_equip_skin", Value = 16011)] s2c_major_equip_skin = 16011,
        /// <summary>
        /// The 17000 block is the largest single block. It holds thirty-three codes from 17000 to
        /// 17032, with pairs on even/odd numbers up to 17011.
        /// </summary>
        [ProtoEnum(Name = @"c2s_trial_register", Value = 17000)] c2s_trial_register = 17000,
        [ProtoEnum(Name = @"s2c_trial_register", Value = 17001)] s2c_trial_register = 17001,
        [ProtoEnum(Name = @"c2s_trial_next_floor", Value = 17002)] c2s_trial_next_floor = 17002,
        [ProtoEnum(Name = @"s2c_trial_next_floor", Value = 17003)] s2c_trial_next_floor = 17003,
        [ProtoEnum(Name = @"c2s_trial_open_box", Value = 17004)] c2s_trial_open_box = 17004,
        [ProtoEnum(Name = @"s2c_trial_open_box", Value = 17005)] s2c_trial_open_box = 17005,
        /// <summary>
        /// c2s_trial_buji, c2s_trial_jiachi and c2s_trial_jiachi_select are named as they stand.
        /// Each one's s2c_ partner is the next number: 17007, 17009 and 17011.
        /// </summary>
        [ProtoEnum(Name = @"c2s_trial_buji", Value = 17006)] c2s_trial_buji = 17006,
        [ProtoEnum(Name = @"s2c_trial_buji", Value = 17007)] s2c_trial_buji = 17007,
        [ProtoEnum(Name = @"c2s_trial_jiachi", Value = 17008)] c2s_trial_jiachi = 17008,
        [ProtoEnum(Name = @"s2c_trial_jiachi", Value = 17009)] s2c_trial_jiachi = 17009,
        [ProtoEnum(Name = @"c2s_trial_jiachi_select", Value = 17010)] c2s_trial_jiachi_select = 17010,
        [ProtoEnum(Name = @"s2c_trial_jiachi_select", Value = 17011)] s2c_trial_jiachi_select = 17011,
        /// <summary>
        /// Here the order flips. s2c_trial_reward takes 17012 and c2s_trial_reward takes 17013, so
        /// in this pair the s2c_ member has the lower number. Even/odd pairing with c2s_ first
        /// resumes at 17014 and runs through 17029.
        /// </summary>
        [ProtoEnum(Name = @"s2c_trial_reward", Value = 17012)] s2c_trial_reward = 17012,
        [ProtoEnum(Name = @"c2s_trial_reward", Value = 17013)] c2s_trial_reward = 17013,
        [ProtoEnum(Name = @"c2s_trial_shop_list", Value = 17014)] c2s_trial_shop_list = 17014,
        [ProtoEnum(Name = @"s2c_trial_shop_list", Value = 17015)] s2c_trial_shop_list = 17015,
        [ProtoEnum(Name = @"c2s_trial_shop_buy", Value = 17016)] c2s_trial_shop_buy = 17016,
        [ProtoEnum(Name = @"s2c_trial_shop_buy", Value = 17017)] s2c_trial_shop_buy = 17017,
        [ProtoEnum(Name = @"c2s_trial_open_jiejie", Value = 17018)] c2s_trial_open_jiejie = 17018,
        [ProtoEnum(Name = @"s2c_trial_open_jiejie", Value = 17019)] s2c_trial_open_jiejie = 17019,
        [ProtoEnum(Name = @"c2s_trial_battle", Value = 17020)] c2s_trial_battle = 17020,
        [ProtoEnum(Name = @"s2c_trial_battle", Value = 17021)] s2c_trial_battle = 17021,
        [ProtoEnum(Name = @"c2s_trial_exit", Value = 17022)] c2s_trial_exit = 17022,
        [ProtoEnum(Name = @"s2c_trial_exit", Value = 17023)] s2c_trial_exit = 17023,
        [ProtoEnum(Name = @"c2s_trial_reconnect", Value = 17024)] c2s_trial_reconnect = 17024,
        [ProtoEnum(Name = @"s2c_trial_reconnect", Value = 17025)] s2c_trial_reconnect = 17025,
        [ProtoEnum(Name = @"c2s_trial_use_recover", Value = 17026)] c2s_trial_use_recover = 17026,
        [ProtoEnum(Name = @"s2c_trial_use_recover", Value = 17027)] s2c_trial_use_recover = 17027,
        [ProtoEnum(Name = @"c2s_trial_camp_battle", Value = 17028)] c2s_trial_camp_battle = 17028,
        [ProtoEnum(Name = @"s2c_trial_camp_battle", Value = 17029)] s2c_trial_camp_battle = 17029,
        /// <summary>
        /// s2c_trial_battle_result at 17030 and s2c_trial_refresh_hp at 17031 have no c2s_
        /// partners.
        /// </summary>
        [ProtoEnum(Name = @"s2c_trial_battle_result", Value = 17030)] s2c_trial_battle_result = 17030,
        [ProtoEnum(Name = @"s2c_trial_refresh_hp", Value = 17031)] s2c_trial_refresh_hp = 17031,
        /// <summary>
        /// c2s_check_in_trial, 17032, has no s2c_ namesake and is the highest code in the 17000
        /// block.
        /// </summary>
        [ProtoEnum(Name = @"c2s_check_in_trial", Value = 17032)] c2s_check_in_trial = 17032,
        /// <summary>
        /// The 18000 block holds just two pairs, 18000 through 18003, so 18004 through 18999 are
        /// unassigned.
        /// </summary>
        [ProtoEnum(Name = @"c2s_compose_partner", Value = 18000)] c2s_compose_partner = 18000,
        [ProtoEnum(Name = @"s2c_compose_partner", Value = 18001)] s2c_compose_partner = 18001,
        [ProtoEnum(Name = @"c2s_compose_trump", Value = 18002)] c2s_compose_trump = 18002,
        [ProtoEnum(Name = @"s2c_compose_trump", Value = 18003)] s2c_compose_trump = 18003,
        /// <summary>
        /// The 19000 block opens with the pair 19000/19001. Then c2s_mcity_exit at 19002 has no
        /// reply, which moves the following pairs onto odd c2s_ numbers. For example,
        /// c2s_mcity_avatar is 19003 and s2c_mcity_avatar is 19004.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_mcity_info", Value = 19000)] c2s_get_mcity_info = 19000,
        [ProtoEnum(Name = @"s2c_get_mcity_info", Value = 19001)] s2c_get_mcity_info = 19001,
        [ProtoEnum(Name = @"c2s_mcity_exit", Value = 19002)] c2s_mcity_exit = 19002,
        [ProtoEnum(Name = @"c2s_mcity_avatar", Value = 19003)] c2s_mcity_avatar = 19003,
        [ProtoEnum(Name = @"s2c_mcity_avatar", Value = 19004)] s2c_mcity_avatar = 19004,
        [ProtoEnum(Name = @"c2s_mcity_collect", Value = 19005)] c2s_mcity_collect = 19005,
        [ProtoEnum(Name = @"s2c_mcity_collect", Value = 19006)] s2c_mcity_collect = 19006,
        [ProtoEnum(Name = @"c2s_mcity_set_defence", Value = 19007)] c2s_mcity_set_defence = 19007,
        [ProtoEnum(Name = @"s2c_mcity_set_defence", Value = 19008)] s2c_mcity_set_defence = 19008,
        /// <summary>
        /// c2s_mcity_clear_damaged at 19009 and s2c_mcity_refresh_rob_times at 19010 are each
        /// unpaired. Because two codes are consumed, the next pair still starts on an odd number,
        /// with c2s_mcity_buy_avatar at 19011.
        /// </summary>
        [ProtoEnum(Name = @"c2s_mcity_clear_damaged", Value = 19009)] c2s_mcity_clear_damaged = 19009,
        [ProtoEnum(Name = @"s2c_mcity_refresh_rob_times", Value = 19010)] s2c_mcity_refresh_rob_times = 19010,
        [ProtoEnum(Name = @"c2s_mcity_buy_avatar", Value = 19011)] c2s_mcity_buy_avatar = 19011,
        [ProtoEnum(Name = @"s2c_mcity_buy_avatar", Value = 19012)] s2c_mcity_buy_avatar = 19012,
        [ProtoEnum(Name = @"c2s_get_mcity_rob_list", Value = 19013)] c2s_get_mcity_rob_list = 19013,
        [ProtoEnum(Name = @"s2c_get_mcity_rob_list", Value = 19014)] s2c_get_mcity_rob_list = 19014,
        [ProtoEnum(Name = @"c2s_mcity_refresh_rob_list", Value = 19015)] c2s_mcity_refresh_rob_list = 19015,
        [ProtoEnum(Name = @"s2c_mcity_refresh_rob_list", Value = 19016)] s2c_mcity_refresh_rob_list = 19016,
        [ProtoEnum(Name = @"c2s_get_other_mcity_info", Value = 19017)] c2s_get_other_mcity_info = 19017,
        [ProtoEnum(Name = @"s2c_get_other_mcity_info", Value = 19018)] s2c_get_other_mcity_info = 19018,
        [ProtoEnum(Name = @"c2s_mcity_rob", Value = 19019)] c2s_mcity_rob = 19019,
        [ProtoEnum(Name = @"s2c_mcity_rob", Value = 19020)] s2c_mcity_rob = 19020,
        [ProtoEnum(Name = @"c2s_mcity_rob_battle", Value = 19021)] c2s_mcity_rob_battle = 19021,
        [ProtoEnum(Name = @"s2c_mcity_rob_battle", Value = 19022)] s2c_mcity_rob_battle = 19022,
        [ProtoEnum(Name = @"c2s_mcity_revenge", Value = 19023)] c2s_mcity_revenge = 19023,
        [ProtoEnum(Name = @"s2c_mcity_revenge", Value = 19024)] s2c_mcity_revenge = 19024,
        [ProtoEnum(Name = @"c2s_mcity_revenge_battle", Value = 19025)] c2s_mcity_revenge_battle = 19025,
        [ProtoEnum(Name = @"s2c_mcity_revenge_battle", Value = 19026)] s2c_mcity_revenge_battle = 19026,
        [ProtoEnum(Name = @"c2s_get_mcity_log_list", Value = 19027)] c2s_get_mcity_log_list = 19027,
        [ProtoEnum(Name = @"s2c_get_mcity_log_list", Value = 19028)] s2c_get_mcity_log_list = 19028,
        /// <summary>
        /// s2c_mcity_tip at 19029 stands alone. That puts the final pair of the block back on even
        /// c2s_, with 19030 and 19031 the highest codes in the 19000 block.
        /// </summary>
        [ProtoEnum(Name = @"s2c_mcity_tip", Value = 19029)] s2c_mcity_tip = 19029,
        [ProtoEnum(Name = @"c2s_get_mcity_build_info", Value = 19030)] c2s_get_mcity_build_info = 19030,
        [ProtoEnum(Name = @"s2c_get_mcity_build_info", Value = 19031)] s2c_get_mcity_build_info = 19031,
        /// <summary>
        /// The 20000 block begins with a standalone s2c_ code at 20000. As a result, each c2s_ mail
        /// request here is odd and its reply even, as in 20001/20002.
        /// </summary>
        [ProtoEnum(Name = @"s2c_update_mail_list", Value = 20000)] s2c_update_mail_list = 20000,
        [ProtoEnum(Name = @"c2s_mail_list", Value = 20001)] c2s_mail_list = 20001,
        [ProtoEnum(Name = @"s2c_mail_list", Value = 20002)] s2c_mail_list = 20002,
        [ProtoEnum(Name = @"c2s_read_mail", Value = 20003)] c2s_read_mail = 20003,
        [ProtoEnum(Name = @"s2c_read_mail", Value = 20004)] s2c_read_mail = 20004,
        /// <summary>
        /// s2c_deleted_mail, 20005, has no c2s_ namesake. The reward pair that follows is therefore
        /// c2s_ odd at 20007's predecessor 20006 and s2c_ at 20007, the last mail code.
        /// </summary>
        [ProtoEnum(Name = @"s2c_deleted_mail", Value = 20005)] s2c_deleted_mail = 20005,
        [ProtoEnum(Name = @"c2s_get_mail_rewards", Value = 20006)] c2s_get_mail_rewards = 20006,
        [ProtoEnum(Name = @"s2c_get_mail_rewards", Value = 20007)] s2c_get_mail_rewards = 20007,
        /// <summary>
        /// These two codes sit 500 above the start of the 20000 block, not in a block of their own,
        /// which leaves 20008 through 20499 unused. Extending the mail codes upward would reach
        /// 20500 and clash with s2c_p_test_param.
        /// </summary>
        [ProtoEnum(Name = @"s2c_p_test_param", Value = 20500)] s2c_p_test_param = 20500,
        [ProtoEnum(Name = @"s2c_p_common_param", Value = 20501)] s2c_p_common_param = 20501,
        /// <summary>
        /// The 21000 block holds only two codes, and they do not share a suffix. c2s_world_chat is
        /// 21000 and s2c_broadcast is 21001.
        /// </summary>
        [ProtoEnum(Name = @"c2s_world_chat", Value = 21000)] c2s_world_chat = 21000,
        [ProtoEnum(Name = @"s2c_broadcast", Value = 21001)] s2c_broadcast = 21001,
        /// <summary>
        /// The 22000 block is four regular pairs, with each c2s_ code even, from 22000 to 22007.
        /// </summary>
        [ProtoEnum(Name = @"c2s_wonderland_register", Value = 22000)] c2s_wonderland_register = 22000,
        [ProtoEnum(Name = @"s2c_wonderland_register", Value = 22001)] s2c_wonderland_register = 22001,
        [ProtoEnum(Name = @"c2s_wonderland_pass", Value = 22002)] c2s_wonderland_pass = 22002,
        [ProtoEnum(Name = @"s2c_wonderland_pass", Value = 22003)] s2c_wonderland_pass = 22003,
        [ProtoEnum(Name = @"c2s_wonderland_open_box", Value = 22004)] c2s_wonderland_open_box = 22004,
        [ProtoEnum(Name = @"s2c_wonderland_open_box", Value = 22005)] s2c_wonderland_open_box = 22005,
        [ProtoEnum(Name = @"c2s_get_wonderland_list", Value = 22006)] c2s_get_wonderland_list = 22006,
        [ProtoEnum(Name = @"s2c_get_wonderland_list", Value = 22007)] s2c_get_wonderland_list = 22007,
        /// <summary>
        /// The 23000 block has two pairs, 23000 through 23003, followed by the lone
        /// s2c_update_achieve at 23004.
        /// </summary>
        [ProtoEnum(Name = @"c2s_achieve_list", Value = 23000)] c2s_achieve_list = 23000,
        [ProtoEnum(Name = @"s2c_achieve_list", Value = 23001)] s2c_achieve_list = 23001,
        [ProtoEnum(Name = @"c2s_get_achieve_reward", Value = 23002)] c2s_get_achieve_reward = 23002,
        [ProtoEnum(Name = @"s2c_get_achieve_reward", Value = 23003)] s2c_get_achieve_reward = 23003,
        [ProtoEnum(Name = @"s2c_update_achieve", Value = 23004)] s2c_update_achieve = 23004,
        /// <summary>
        /// The 24000 block starts with two regular pairs, 24000 through 24003. The upload codes
        /// that follow are split from their replies, as the entries at 24004 and 24010 show.
        /// </summary>
        [ProtoEnum(Name = @"c2s_upload_pve", Value = 24000)] c2s_upload_pve = 24000,
        [ProtoEnum(Name = @"s2c_upload_pve", Value = 24001)] s2c_upload_pve = 24001,
        [ProtoEnum(Name = @"c2s_download_pve", Value = 24002)] c2s_download_pve = 24002,
        [ProtoEnum(Name = @"s2c_download_pve", Value = 24003)] s2c_download_pve = 24003,
        /// <summary>
        /// c2s_upload_pve_player_pos at 24004 and c2s_upload_pve_object_state at 24005 sit next to
        /// each other. Their s2c_ namesakes are six numbers further on, at 24010 and 24011.
        /// </summary>
        [ProtoEnum(Name = @"c2s_upload_pve_player_pos", Value = 24004)] c2s_upload_pve_player_pos = 24004,
        [ProtoEnum(Name = @"c2s_upload_pve_object_state", Value = 24005)] c2s_upload_pve_object_state = 24005,
        [ProtoEnum(Name = @"c2s_download_pve_state", Value = 24006)] c2s_download_pve_state = 24006,
        [ProtoEnum(Name = @"s2c_download_pve_state", Value = 24007)] s2c_download_pve_state = 24007,
        [ProtoEnum(Name = @"c2s_pve_battle_reward", Value = 24008)] c2s_pve_battle_reward = 24008,
        [ProtoEnum(Name = @"s2c_pve_battle_reward", Value = 24009)] s2c_pve_battle_reward = 24009,
        /// <summary>
        /// s2c_upload_pve_player_pos and s2c_upload_pve_object_state pair by name with 24004 and
        /// 24005. They are the highest codes in the 24000 block.
        /// </summary>
        [ProtoEnum(Name = @"s2c_upload_pve_player_pos", Value = 24010)] s2c_upload_pve_player_pos = 24010,
        [ProtoEnum(Name = @"s2c_upload_pve_object_state", Value = 24011)] s2c_upload_pve_object_state = 24011,
        /// <summary>
        /// The 25000 block has two pairs, 25000 through 25003, and a lone s2c_refresh_daily_limit
        /// at 25004.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_products", Value = 25000)] c2s_get_products = 25000,
        [ProtoEnum(Name = @"s2c_get_products", Value = 25001)] s2c_get_products = 25001,
        [ProtoEnum(Name = @"c2s_buy_product", Value = 25002)] c2s_buy_product = 25002,
        [ProtoEnum(Name = @"s2c_buy_product", Value = 25003)] s2c_buy_product = 25003,
        [ProtoEnum(Name = @"s2c_refresh_daily_limit", Value = 25004)] s2c_refresh_daily_limit = 25004,
        /// <summary>
        /// The 26000 block opens with the standalone s2c_pvp_match_result. The c2s_ codes that
        /// follow are therefore odd, as with c2s_pvp_loading_progress at 26001 and its reply at
        /// 26002.
        /// </summary>
        [ProtoEnum(Name = @"s2c_pvp_match_result", Value = 26000)] s2c_pvp_match_result = 26000,
        [ProtoEnum(Name = @"c2s_pvp_loading_progress", Value = 26001)] c2s_pvp_loading_progress = 26001,
        [ProtoEnum(Name = @"s2c_pvp_loading_progress", Value = 26002)] s2c_pvp_loading_progress = 26002,
        [ProtoEnum(Name = @"c2s_pvp_loading_complete", Value = 26003)] c2s_pvp_loading_complete = 26003,
        [ProtoEnum(Name = @"s2c_pvp_loading_complete", Value = 26004)] s2c_pvp_loading_complete = 26004,
        /// <summary>
        /// c2s_pvp_battle_command is 26005, but its s2c_ namesake is 26007, not 26006.
        /// s2c_pvp_battle_info takes 26006 in between.
        /// </summary>
        [ProtoEnum(Name = @"c2s_pvp_battle_command", Value = 26005)] c2s_pvp_battle_command = 26005,
        [ProtoEnum(Name = @"s2c_pvp_battle_info", Value = 26006)] s2c_pvp_battle_info = 26006,
        [ProtoEnum(Name = @"s2c_pvp_battle_command", Value = 26007)] s2c_pvp_battle_command = 26007,
        [ProtoEnum(Name = @"s2c_pvp_battle_command_result", Value = 26008)] s2c_pvp_battle_command_result = 26008,
        [ProtoEnum(Name = @"s2c_pvp_state_change", Value = 26009)] s2c_pvp_state_change = 26009,
        [ProtoEnum(Name = @"s2c_pvp_offline", Value = 26010)] s2c_pvp_offline = 26010,
        [ProtoEnum(Name = @"s2c_pvp_result", Value = 26011)] s2c_pvp_result = 26011,
        /// <summary>
        /// s2c_pvp_online jumps from 26011 to 26014, and s2c_pvp_debug to 26016. No member holds
        /// 26012, 26013 or 26015, so Enum.IsDefined returns false for each of those three.
        /// </summary>
        [ProtoEnum(Name = @"s2c_pvp_online", Value = 26014)] s2c_pvp_online = 26014,
        [ProtoEnum(Name = @"s2c_pvp_debug", Value = 26016)] s2c_pvp_debug = 26016,
        [ProtoEnum(Name = @"c2s_pvp_autofight", Value = 26017)] c2s_pvp_autofight = 26017,
        [ProtoEnum(Name = @"s2c_pvp_autofight", Value = 26018)] s2c_pvp_autofight = 26018,
        [ProtoEnum(Name = @"s2c_pvp_state_now", Value = 26019)] s2c_pvp_state_now = 26019,
        [ProtoEnum(Name = @"c2s_pvp_quit", Value = 26020)] c2s_pvp_quit = 26020,
        /// <summary>
        /// Here the s2c_ member of the record pair comes first: s2c_pvp_record is 26021 and
        /// c2s_pvp_record is 26022.
        /// </summary>
        [ProtoEnum(Name = @"s2c_pvp_record", Value = 26021)] s2c_pvp_record = 26021,
        [ProtoEnum(Name = @"c2s_pvp_record", Value = 26022)] c2s_pvp_record = 26022,
        [ProtoEnum(Name = @"s2c_pvp_save_result", Value = 26023)] s2c_pvp_save_result = 26023,
        /// <summary>
        /// s2c_pvp_check_md5_result jumps from 26023 to 26034, so the ten values 26024 through
        /// 26033 have no member. The block ends with the speed pair at 26035/26036.
        /// </summary>
        [ProtoEnum(Name = @"s2c_pvp_check_md5_result", Value = 26034)] s2c_pvp_check_md5_result = 26034,
        [ProtoEnum(Name = @"c2s_pvp_change_speed", Value = 26035)] c2s_pvp_change_speed = 26035,
        [ProtoEnum(Name = @"s2c_pvp_change_speed", Value = 26036)] s2c_pvp_change_speed = 26036,
        /// <summary>
        /// The 27000 block is two pairs with c2s_ codes even, 27000 through 27003. The leav suffix
        /// is spelled as shown, and that spelling is also the ProtoEnum Name.
        /// </summary>
        [ProtoEnum(Name = @"c2s_pvp_global_join", Value = 27000)] c2s_pvp_global_join = 27000,
        [ProtoEnum(Name = @"s2c_pvp_global_join_result", Value = 27001)] s2c_pvp_global_join_result = 27001,
        [ProtoEnum(Name = @"c2s_pvp_global_leav", Value = 27002)] c2s_pvp_global_leav = 27002,
        [ProtoEnum(Name = @"s2c_pvp_global_leav_result", Value = 27003)] s2c_pvp_global_leav_result = 27003,
        /// <summary>
        /// The 28000 block is six regular pairs, from 28000 to 28011, with each c2s_ code even.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_dungeon_info", Value = 28000)] c2s_get_dungeon_info = 28000,
        [ProtoEnum(Name = @"s2c_get_dungeon_info", Value = 28001)] s2c_get_dungeon_info = 28001,
        [ProtoEnum(Name = @"c2s_challenge", Value = 28002)] c2s_challenge = 28002,
        [ProtoEnum(Name = @"s2c_challenge", Value = 28003)] s2c_challenge = 28003,
        [ProtoEnum(Name = @"c2s_challenge_callback", Value = 28004)] c2s_challenge_callback = 28004,
        [ProtoEnum(Name = @"s2c_challenge_callback", Value = 28005)] s2c_challenge_callback = 28005,
        [ProtoEnum(Name = @"c2s_get_dungeon_time", Value = 28006)] c2s_get_dungeon_time = 28006,
        [ProtoEnum(Name = @"s2c_get_dungeon_time", Value = 28007)] s2c_get_dungeon_time = 28007,
        [ProtoEnum(Name = @"c2s_save_formation", Value = 28008)] c2s_save_formation = 28008,
        [ProtoEnum(Name = @"s2c_save_formation", Value = 28009)] s2c_save_formation = 28009,
        [ProtoEnum(Name = @"c2s_buy_dungeon_challenge_count", Value = 28010)] c2s_buy_dungeon_challenge_count = 28010,
        [ProtoEnum(Name = @"s2c_buy_dungeon_challenge_count", Value = 28011)] s2c_buy_dungeon_challenge_count = 28011,
        /// <summary>
        /// The 29000 block holds the draw pair at 29000/29001. It also holds c2s_enter_draw at
        /// 29002, which has no s2c_ namesake.
        /// </summary>
        [ProtoEnum(Name = @"c2s_draw", Value = 29000)] c2s_draw = 29000,
        [ProtoEnum(Name = @"s2c_draw", Value = 29001)] s2c_draw = 29001,
        [ProtoEnum(Name = @"c2s_enter_draw", Value = 29002)] c2s_enter_draw = 29002,
        /// <summary>
        /// The 30000 block is two regular pairs, 30000 through 30003.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_sign_info", Value = 30000)] c2s_get_sign_info = 30000,
        [ProtoEnum(Name = @"s2c_get_sign_info", Value = 30001)] s2c_get_sign_info = 30001,
        [ProtoEnum(Name = @"c2s_sign", Value = 30002)] c2s_sign = 30002,
        [ProtoEnum(Name = @"s2c_sign", Value = 30003)] s2c_sign = 30003,
        /// <summary>
        /// The 31000 block keeps even c2s_ codes up to 31009. Then lone s2c_ notices at 31010 and
        /// 31013 shift the parity twice, so c2s_friend_donate is the odd 31011 and
        /// c2s_friend_apply_reject_reply is the even 31014 again.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_friend_list", Value = 31000)] c2s_get_friend_list = 31000,
        [ProtoEnum(Name = @"s2c_get_friend_list", Value = 31001)] s2c_get_friend_list = 31001,
        [ProtoEnum(Name = @"c2s_check_nickname_exists", Value = 31002)] c2s_check_nickname_exists = 31002,
        [ProtoEnum(Name = @"s2c_check_nickname_exists", Value = 31003)] s2c_check_nickname_exists = 31003,
        [ProtoEnum(Name = @"c2s_friend_apply", Value = 31004)] c2s_friend_apply = 31004,
        [ProtoEnum(Name = @"s2c_friend_apply", Value = 31005)] s2c_friend_apply = 31005,
        [ProtoEnum(Name = @"c2s_get_friend_apply_list", Value = 31006)] c2s_get_friend_apply_list = 31006,
        [ProtoEnum(Name = @"s2c_get_friend_apply_list", Value = 31007)] s2c_get_friend_apply_list = 31007,
        [ProtoEnum(Name = @"c2s_friend_apply_agree_reply", Value = 31008)] c2s_friend_apply_agree_reply = 31008,
        [ProtoEnum(Name = @"s2c_friend_apply_agree_reply", Value = 31009)] s2c_friend_apply_agree_reply = 31009,
        [ProtoEnum(Name = @"s2c_add_friend", Value = 31010)] s2c_add_friend = 31010,
        [ProtoEnum(Name = @"c2s_friend_donate", Value = 31011)] c2s_friend_donate = 31011,
        [ProtoEnum(Name = @"s2c_friend_donate", Value = 31012)] s2c_friend_donate = 31012,
        [ProtoEnum(Name = @"s2c_refresh_donate_info", Value = 31013)] s2c_refresh_donate_info = 31013,
        [ProtoEnum(Name = @"c2s_friend_apply_reject_reply", Value = 31014)] c2s_friend_apply_reject_reply = 31014,
        [ProtoEnum(Name = @"s2c_friend_apply_reject_reply", Value = 31015)] s2c_friend_apply_reject_reply = 31015,
        [ProtoEnum(Name = @"c2s_friend_del", Value = 31016)] c2s_friend_del = 31016,
        [ProtoEnum(Name = @"s2c_friend_del", Value = 31017)] s2c_friend_del = 31017,
        /// <summary>
        /// s2c_clear_friend_cache at 31018 and s2c_refresh_donate_state at 31019 are both unpaired.
        /// 31019 is the highest code in the 31000 block.
        /// </summary>
        [ProtoEnum(Name = @"s2c_clear_friend_cache", Value = 31018)] s2c_clear_friend_cache = 31018,
        [ProtoEnum(Name = @"s2c_refresh_donate_state", Value = 31019)] s2c_refresh_donate_state = 31019,
        /// <summary>
        /// The 32000 block is five regular pairs, from 32000 to 32009, with each c2s_ code even.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_exp_train_info", Value = 32000)] c2s_get_exp_train_info = 32000,
        [ProtoEnum(Name = @"s2c_get_exp_train_info", Value = 32001)] s2c_get_exp_train_info = 32001,
        [ProtoEnum(Name = @"c2s_put_on", Value = 32002)] c2s_put_on = 32002,
        [ProtoEnum(Name = @"s2c_put_on", Value = 32003)] s2c_put_on = 32003,
        [ProtoEnum(Name = @"c2s_collect_train", Value = 32004)] c2s_collect_train = 32004,
        [ProtoEnum(Name = @"s2c_collect_train", Value = 32005)] s2c_collect_train = 32005,
        [ProtoEnum(Name = @"c2s_gold_unlock", Value = 32006)] c2s_gold_unlock = 32006,
        [ProtoEnum(Name = @"s2c_gold_unlock", Value = 32007)] s2c_gold_unlock = 32007,
        [ProtoEnum(Name = @"c2s_buy_double_time", Value = 32008)] c2s_buy_double_time = 32008,
        [ProtoEnum(Name = @"s2c_buy_double_time", Value = 32009)] s2c_buy_double_time = 32009,
        /// <summary>
        /// The 33000 block runs twelve regular pairs from 33000 to 33023, with each c2s_ code even.
        /// </summary>
        [ProtoEnum(Name = @"c2s_arena_camp", Value = 33000)] c2s_arena_camp = 33000,
        [ProtoEnum(Name = @"s2c_arena_camp", Value = 33001)] s2c_arena_camp = 33001,
        [ProtoEnum(Name = @"c2s_get_arena_info", Value = 33002)] c2s_get_arena_info = 33002,
        [ProtoEnum(Name = @"s2c_get_arena_info", Value = 33003)] s2c_get_arena_info = 33003,
        [ProtoEnum(Name = @"c2s_arena_challenge", Value = 33004)] c2s_arena_challenge = 33004,
        [ProtoEnum(Name = @"s2c_arena_challenge", Value = 33005)] s2c_arena_challenge = 33005,
        [ProtoEnum(Name = @"c2s_buy_arena_times", Value = 33006)] c2s_buy_arena_times = 33006,
        [ProtoEnum(Name = @"s2c_buy_arena_times", Value = 33007)] s2c_buy_arena_times = 33007,
        [ProtoEnum(Name = @"c2s_get_arena_shop", Value = 33008)] c2s_get_arena_shop = 33008,
        [ProtoEnum(Name = @"s2c_get_arena_shop", Value = 33009)] s2c_get_arena_shop = 33009,
        [ProtoEnum(Name = @"c2s_buy_arena_product", Value = 33010)] c2s_buy_arena_product = 33010,
        [ProtoEnum(Name = @"s2c_buy_arena_product", Value = 33011)] s2c_buy_arena_product = 33011,
        [ProtoEnum(Name = @"c2s_refresh_arena_shop", Value = 33012)] c2s_refresh_arena_shop = 33012,
        [ProtoEnum(Name = @"s2c_refresh_arena_shop", Value = 33013)] s2c_refresh_arena_shop = 33013,
        [ProtoEnum(Name = @"c2s_get_arena_challenge_list", Value = 33014)] c2s_get_arena_challenge_list = 33014,
        [ProtoEnum(Name = @"s2c_get_arena_challenge_list", Value = 33015)] s2c_get_arena_challenge_list = 33015,
        [ProtoEnum(Name = @"c2s_arena_first_rank_reward", Value = 33016)] c2s_arena_first_rank_reward = 33016,
        [ProtoEnum(Name = @"s2c_arena_first_rank_reward", Value = 33017)] s2c_arena_first_rank_reward = 33017,
        [ProtoEnum(Name = @"c2s_get_arena_log", Value = 33018)] c2s_get_arena_log = 33018,
        [ProtoEnum(Name = @"s2c_get_arena_log", Value = 33019)] s2c_get_arena_log = 33019,
        [ProtoEnum(Name = @"c2s_get_arena_rank", Value = 33020)] c2s_get_arena_rank = 33020,
        [ProtoEnum(Name = @"s2c_get_arena_rank", Value = 33021)] s2c_get_arena_rank = 33021,
        [ProtoEnum(Name = @"c2s_get_arena_player_info", Value = 33022)] c2s_get_arena_player_info = 33022,
        [ProtoEnum(Name = @"s2c_get_arena_player_info", Value = 33023)] s2c_get_arena_player_info = 33023,
        /// <summary>
        /// s2c_arena_be_challenge, 33024, has no c2s_ namesake and closes the 33000 block.
        /// </summary>
        [ProtoEnum(Name = @"s2c_arena_be_challenge", Value = 33024)] s2c_arena_be_challenge = 33024,
        /// <summary>
        /// The 34000 block keeps even c2s_/odd s2c_ pairs through 34011. It then breaks pattern
        /// with a reversed pair and two lone results before a final pair at 34016/34017.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_realtime_pvp_state", Value = 34000)] c2s_get_realtime_pvp_state = 34000,
        [ProtoEnum(Name = @"s2c_get_realtime_pvp_state", Value = 34001)] s2c_get_realtime_pvp_state = 34001,
        [ProtoEnum(Name = @"c2s_get_realtime_pvp_info", Value = 34002)] c2s_get_realtime_pvp_info = 34002,
        [ProtoEnum(Name = @"s2c_get_realtime_pvp_info", Value = 34003)] s2c_get_realtime_pvp_info = 34003,
        [ProtoEnum(Name = @"c2s_get_realtime_pvp_rank", Value = 34004)] c2s_get_realtime_pvp_rank = 34004,
        [ProtoEnum(Name = @"s2c_get_realtime_pvp_rank", Value = 34005)] s2c_get_realtime_pvp_rank = 34005,
        [ProtoEnum(Name = @"c2s_realtime_pvp_sign", Value = 34006)] c2s_realtime_pvp_sign = 34006,
        [ProtoEnum(Name = @"s2c_realtime_pvp_sign", Value = 34007)] s2c_realtime_pvp_sign = 34007,
        [ProtoEnum(Name = @"c2s_realtime_pvp_match", Value = 34008)] c2s_realtime_pvp_match = 34008,
        [ProtoEnum(Name = @"s2c_realtime_pvp_match", Value = 34009)] s2c_realtime_pvp_match = 34009,
        [ProtoEnum(Name = @"c2s_realtime_pvp_cancel_match", Value = 34010)] c2s_realtime_pvp_cancel_match = 34010,
        [ProtoEnum(Name = @"s2c_realtime_pvp_cancel_match", Value = 34011)] s2c_realtime_pvp_cancel_match = 34011,
        /// <summary>
        /// The camp pair is reversed. s2c_realtime_pvp_camp is 34012 and c2s_realtime_pvp_camp is
        /// 34013, so the s2c_ member has the lower number.
        /// </summary>
        [ProtoEnum(Name = @"s2c_realtime_pvp_camp", Value = 34012)] s2c_realtime_pvp_camp = 34012,
        [ProtoEnum(Name = @"c2s_realtime_pvp_camp", Value = 34013)] c2s_realtime_pvp_camp = 34013,
        /// <summary>
        /// s2c_realtime_pvp_match_over_time at 34014 and s2c_realtime_pvp_result at 34015 stand
        /// alone. That returns the last pair to even c2s_ at 34016.
        /// </summary>
        [ProtoEnum(Name = @"s2c_realtime_pvp_match_over_time", Value = 34014)] s2c_realtime_pvp_match_over_time = 34014,
        [ProtoEnum(Name = @"s2c_realtime_pvp_result", Value = 34015)] s2c_realtime_pvp_result = 34015,
        [ProtoEnum(Name = @"c2s_realtime_pvp_get_base_info", Value = 34016)] c2s_realtime_pvp_get_base_info = 34016,
        [ProtoEnum(Name = @"s2c_realtime_pvp_get_base_info", Value = 34017)] s2c_realtime_pvp_get_base_info = 34017,
        /// <summary>
        /// The 35000 block has three pairs, 35000 through 35005, followed by c2s_guides_changed at
        /// 35006, which has no s2c_ namesake.
        /// </summary>
        [ProtoEnum(Name = @"c2s_update_system_active", Value = 35000)] c2s_update_system_active = 35000,
        [ProtoEnum(Name = @"s2c_update_system_active", Value = 35001)] s2c_update_system_active = 35001,
        [ProtoEnum(Name = @"c2s_update_guides", Value = 35002)] c2s_update_guides = 35002,
        [ProtoEnum(Name = @"s2c_update_guides", Value = 35003)] s2c_update_guides = 35003,
        [ProtoEnum(Name = @"c2s_download_guide_info", Value = 35004)] c2s_download_guide_info = 35004,
        [ProtoEnum(Name = @"s2c_download_guide_info", Value = 35005)] s2c_download_guide_info = 35005,
        [ProtoEnum(Name = @"c2s_guides_changed", Value = 35006)] c2s_guides_changed = 35006,
        /// <summary>
        /// The 36000 block is three pairs with even c2s_ codes, 36000 through 36005.
        /// </summary>
        [ProtoEnum(Name = @"c2s_get_choose_get_info", Value = 36000)] c2s_get_choose_get_info = 36000,
        [ProtoEnum(Name = @"s2c_get_choose_get_info", Value = 36001)] s2c_get_choose_get_info = 36001,
        [ProtoEnum(Name = @"c2s_choose_get_choose", Value = 36002)] c2s_choose_get_choose = 36002,
        [ProtoEnum(Name = @"s2c_choose_get_choose", Value = 36003)] s2c_choose_get_choose = 36003,
        [ProtoEnum(Name = @"c2s_get_choose_get_history", Value = 36004)] c2s_get_choose_get_history = 36004,
        /// <summary>
        /// This closes the 36000 block. The battle server notices below take the next thousand,
        /// 37000, following the block pattern above.
        /// </summary>
        [ProtoEnum(Name = @"s2c_get_choose_get_history", Value = 36005)] s2c_get_choose_get_history = 36005,
        /// <summary>
        /// Battle server notices, in the next free block. The client only lists these codes (see
        /// WeTestManager.MonitorBattleMsg); no message class is registered for them.
        /// </summary>
        [ProtoEnum(Name = @"s2c_scene_enter", Value = 37000)] s2c_scene_enter = 37000,
        /// <summary>
        /// Every code from 37000 through 37014 carries the s2c_ prefix, so this block has no c2s_
        /// entries and no pairs. Each notice simply takes the next number in declaration order.
        /// </summary>
        [ProtoEnum(Name = @"s2c_battle_start", Value = 37001)] s2c_battle_start = 37001,
        [ProtoEnum(Name = @"s2c_next_turn", Value = 37002)] s2c_next_turn = 37002,
        [ProtoEnum(Name = @"s2c_wait_turn", Value = 37003)] s2c_wait_turn = 37003,
        [ProtoEnum(Name = @"s2c_detail", Value = 37004)] s2c_detail = 37004,
        [ProtoEnum(Name = @"s2c_damage", Value = 37005)] s2c_damage = 37005,
        [ProtoEnum(Name = @"s2c_equip_tips", Value = 37006)] s2c_equip_tips = 37006,
        [ProtoEnum(Name = @"s2c_active", Value = 37007)] s2c_active = 37007,
        [ProtoEnum(Name = @"s2c_attack", Value = 37008)] s2c_attack = 37008,
        [ProtoEnum(Name = @"s2c_counter_attack", Value = 37009)] s2c_counter_attack = 37009,
        [ProtoEnum(Name = @"s2c_defence", Value = 37010)] s2c_defence = 37010,
        [ProtoEnum(Name = @"s2c_destory", Value = 37011)] s2c_destory = 37011,
        [ProtoEnum(Name = @"s2c_buff", Value = 37012)] s2c_buff = 37012,
        [ProtoEnum(Name = @"s2c_cure", Value = 37013)] s2c_cure = 37013,
        /// <summary>
        /// At 37014, s2c_passive_skill_start is the highest value in the enum. Casting any larger
        /// int, or any of the gaps noted above, to serviceNo still compiles and runs in C#.
        /// However, Enum.IsDefined returns false for such a value, and its ToString gives the
        /// digits rather than a member name.
        /// </summary>
        [ProtoEnum(Name = @"s2c_passive_skill_start", Value = 37014)] s2c_passive_skill_start = 37014,
    }
}

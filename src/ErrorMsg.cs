/*
 * Maps the server's NetProtocal.e_code result codes to Traditional Chinese message texts and shows
 * them as tips. A single static dictionary, built once when the class is first used, holds every
 * known code. GetErrMsg looks a code up and falls back to a generated "not configured" line when
 * the code is missing. ShowErrMsg chains that lookup into GlobalFunction.ShowTipsWords. The class
 * holds no other state, so either method can be called at any time with no set-up call. A code
 * with no entry in the table shows the fallback text naming the enum value.
 */
using System.Collections.Generic;

/// <summary>
/// The class is static, so it can't be instantiated. The table is private, so all access goes
/// through the two public static methods.
/// </summary>
static class ErrorMsg {

    /// <summary>
    /// Each key may appear only once. A repeated key in this collection initializer makes
    /// Dictionary.Add throw while the static field is being set up. That surfaces as a
    /// TypeInitializationException on the first call into ErrorMsg and leaves the class unusable.
    /// Repeated message texts are fine, as with the two "皮膚不存在" entries or the several "未解鎖" lines
    /// for different features. The ok code also has an entry, so passing it yields a normal message
    /// rather than the fallback.
    /// </summary>
    private static Dictionary<NetProtocal.e_code, string> msgDic = new Dictionary<NetProtocal.e_code, string>()
    {
        { NetProtocal.e_code.ok, "正常返回"},
        { NetProtocal.e_code.e_gold_not_enough, "玄天晶不足"},
        { NetProtocal.e_code.e_lv_not_enough, "等級不足"},
        { NetProtocal.e_code.e_goods_not_exist, "物品不存在"},
        { NetProtocal.e_code.e_scene_not_exist, "場景不存在"},
        { NetProtocal.e_code.e_full_goods_cell, "背包已滿"},
        { NetProtocal.e_code.e_vip_lv_not_enough, "VIP等級不足"},
        { NetProtocal.e_code.e_config_error, "配置錯誤"},
        { NetProtocal.e_code.e_exception,"異常"},
        { NetProtocal.e_code.e_goods_not_enough,"物品不足"},
        { NetProtocal.e_code.e_num_less_zero,"數字不能為負"},
        { NetProtocal.e_code.e_lock,"功能未解鎖"},
        { NetProtocal.e_code.e_goods_use_type_error,"物品類型配置錯誤"},
        { NetProtocal.e_code.e_num_overflow,"超出允許數量"},
        { NetProtocal.e_code.e_lingshi_not_enough, "靈石不足" },
        { NetProtocal.e_code.e_energy_not_enough, "體力不足" },
        { NetProtocal.e_code.e_spell_not_enough, "靈符不足" },
        { NetProtocal.e_code.e_super_spell_not_enough, "超級靈符不足" },
        { NetProtocal.e_code.e_player_score_not_enough, "積分不足" },
        { NetProtocal.e_code.e_sense_nick,"玩家名含有敏感字元" },
        { NetProtocal.e_code.e_user_not_found,"玩家不存在" },
        { NetProtocal.e_code.e_be_ban,"您已被封號,請聯繫管理員" },
        { NetProtocal.e_code.e_login_timeout,"登錄超時" },
        { NetProtocal.e_code.e_user_have_register, "玩家已經註冊"},
        { NetProtocal.e_code.e_nick_have_exists, "玩家名已經佔用"},
        { NetProtocal.e_code.e_nick_len_error, "玩家名只能是1, -6個漢字"},
        { NetProtocal.e_code.e_nick_illegal, "玩家名含有非法字元"},
        { NetProtocal.e_code.e_sign_error, "驗證失敗"},
        { NetProtocal.e_code.e_main_node_error, "沒有可用節點"},
        { NetProtocal.e_code.e_accname_error, "帳號名不合法"},
        { NetProtocal.e_code.e_trump_not_exists, "法寶不存在"},
        { NetProtocal.e_code.e_only_can_swallow_trump, "只能吞噬法寶"},
        { NetProtocal.e_code.e_trump_have_equip, "法寶穿戴在夥伴身上"},
        { NetProtocal.e_code.e_only_can_equip_trump, "只能裝備法寶"},
        { NetProtocal.e_code.e_trump_have_not_equip, "法寶沒裝備到夥伴"},
        { NetProtocal.e_code.e_goods_cannot_sell, "該物品不可以出售"},
        { NetProtocal.e_code.e_goods_cannot_use, "物品不可以使用"},
        { NetProtocal.e_code.e_goods_cannot_batch_use, "物品不可以批量使用"},
        { NetProtocal.e_code.e_need_goods_not_enough,"所需物品不足"},
        { NetProtocal.e_code.e_task_not_finish, "任務還沒完成或者已過期"},
        { NetProtocal.e_code.e_task_have_reward, "任務已經領獎"},
        { NetProtocal.e_code.e_task_secret_have_reward,"秘聞獎勵已經領取"},
        { NetProtocal.e_code.e_task_active_have_reward,"您已經領取"},
        { NetProtocal.e_code.e_task_active_not_enough,"活躍度不夠"},
        { NetProtocal.e_code.e_partner_not_exists, "夥伴不存在" },
        { NetProtocal.e_code.e_goods_lingshi_not_enough, "靈石數量不足" },
        { NetProtocal.e_code.e_partner_up_star_material_not_enough, "夥伴升星材料不足" },
        { NetProtocal.e_code.e_partner_have_wake,"夥伴已經覺醒"},
        { NetProtocal.e_code.e_partner_wake_goods_not_enough,"覺醒材料不足"},
        { NetProtocal.e_code.e_partner_skin_not_exists,"皮膚不存在"},
        { NetProtocal.e_code.e_up_star_not_max_lv,"夥伴等級未達到當前星級的最大等級"},
        { NetProtocal.e_code.e_pet_have_equip,"靈寵已經裝備"},
        { NetProtocal.e_code.e_pet_not_exists,"靈寵不存在"},
        { NetProtocal.e_code.e_major_not_exists,"主角還沒啟動"},
        { NetProtocal.e_code.e_major_have_equip,"主角已經裝備"},
        { NetProtocal.e_code.e_major_skill_not_unlock,"主角技能還沒解鎖"},
        { NetProtocal.e_code.e_major_skill_have_equip,"該技能已經裝備"},
        { NetProtocal.e_code.e_major_skin_not_exists, "皮膚不存在"},
        { NetProtocal.e_code.e_trial_not_exists,"試練副本不存在"},
        { NetProtocal.e_code.e_trial_partner_limit,"報名夥伴熟練超出上限"},
        { NetProtocal.e_code.e_trial_partner_lv_not_enough,"夥伴等級不足"},
        { NetProtocal.e_code.e_trial_box_have_reward,"寶箱已經領取"},
        { NetProtocal.e_code.e_trial_event_have_not_finish,"事件沒完成"},
        { NetProtocal.e_code.e_trial_need_seal,"需要啟封符開啟"},
        { NetProtocal.e_code.e_trial_not_need_seal,"不需要啟封符開啟"},
        { NetProtocal.e_code.e_trial_have_not_finish,"通關本層才能進入下一層"},
        { NetProtocal.e_code.e_trial_shop_buy_empty,"商品全部售罄了"},
        { NetProtocal.e_code.e_trial_shop_item_buy,"這個商品已經售罄了！"},
        { NetProtocal.e_code.e_trial_score_not_enough,"你沒有足夠的積分"},
        { NetProtocal.e_code.e_trial_seal_not_enough,"啟封符不足"},
        { NetProtocal.e_code.e_trial_role_failure,"該角色已經被擊敗"},
        { NetProtocal.e_code.e_trial_role_hp_full,"該角色血量已滿"},
        { NetProtocal.e_code.e_trial_recover_not_enough,"恢復藥劑不足"},
        { NetProtocal.e_code.e_trial_event_have_finish,"事件已經完成"},
        { NetProtocal.e_code.e_compose_partner_goods_not_enough, "夥伴圖紙不足" },
        { NetProtocal.e_code.e_compose_partner_not_enough, "夥伴材料不足" },
        { NetProtocal.e_code.e_compose_trump_not_enough, "法寶碎片不足" },
        { NetProtocal.e_code.e_mcity_rob_not_open,"主城防守功能還未開啟" },
        { NetProtocal.e_code.e_mcity_avatar_is_exist,"本主題已經購買" },
        { NetProtocal.e_code.e_mcity_rob_list_refresh_limit,"主城掠奪列表刷新間隔沒到" },
        { NetProtocal.e_code.e_mcity_rob_times_not_enough,"掠奪次數不足" },
        { NetProtocal.e_code.e_mcity_goods_fragment_not_enough, "法寶碎片不足" },
        { NetProtocal.e_code.e_mcity_have_rob, "您已經掠奪該玩家" },
        { NetProtocal.e_code.e_mcity_have_online, "對方已經線上,不可以掠奪" },
        { NetProtocal.e_code.e_mcity_win_rob_empty, "有人捷足先登,本次掠奪一無所獲" },
        { NetProtocal.e_code.e_mcity_log_not_exists, "無法獲取目標玩家資料！" },
        { NetProtocal.e_code.e_mcity_goods_fragment_full, "法寶碎片已滿,請先合成" },
        { NetProtocal.e_code.e_mail_not_found, "未找到該郵件" },
        { NetProtocal.e_code.e_energy_max_buy_count, "到達最大購買次數" },
        { NetProtocal.e_code.e_wonderland_not_exists, "秘境副本不存在" },
        { NetProtocal.e_code.e_wonderland_partner_limit, "報名夥伴熟練超出上限" },
        { NetProtocal.e_code.e_wonderland_partner_lv_not_enough, "夥伴等級不足" },
        { NetProtocal.e_code.e_wonderland_pass_rewarded, "密境通關獎勵已經領取了" },
        { NetProtocal.e_code.e_wonder_land_not_triggered, "所屬觸發器未出發" },
        { NetProtocal.e_code.e_wonderland_box_opened, "寶箱已經打開了" },
        { NetProtocal.e_code.e_version_error, "版本號不正確" },
        { NetProtocal.e_code.e_max_num, "購買數量達到上限" },
        { NetProtocal.e_code.e_time_incorrect,"時間不正確" },
        { NetProtocal.e_code.e_dungeon_locked,"未解鎖" },
        { NetProtocal.e_code.e_dungeon_not_open,"未開啟" },
        { NetProtocal.e_code.e_dungeon_max_pos,"已到頂層" },
        { NetProtocal.e_code.e_dungeon_pos_incorrect,"難度未解鎖" },
        { NetProtocal.e_code.e_dungeon_not_found,"未找到該副本" },
        { NetProtocal.e_code.e_dungeon_partner_max,"佈陣夥伴達到上限" },
        { NetProtocal.e_code.e_dungeon_partner_pos_incorrect,"夥伴不正確" },
        { NetProtocal.e_code.e_dungeon_failed,"挑戰失敗" },
        { NetProtocal.e_code.e_dungeon_unlock_next,"解鎖下一個關" },
        { NetProtocal.e_code.e_dungeon_challenge_count_not_enough,"副本挑戰次數不足" },
        { NetProtocal.e_code.e_dungeon_buy_count_max,"購買次數已大上限" },
        { NetProtocal.e_code.e_draw_pool_not_found, "未找到卡池" },
        { NetProtocal.e_code.e_sign_signed, "已經簽到過了" },
        { NetProtocal.e_code.e_nickname_not_exists, "查找不到該玩家" },
        { NetProtocal.e_code.e_is_my_friend, "你們已經是好友啦" },
        { NetProtocal.e_code.e_friend_full_cannot_apply, "您好友已滿,無法申請" },
        { NetProtocal.e_code.e_friend_donate_times_full, "您今日捐贈次數已滿" },
        { NetProtocal.e_code.e_friend_have_donate, "該好友您今天已經捐贈" },
        { NetProtocal.e_code.e_exp_train_pos_no_partner, "該位置沒有夥伴" },
        { NetProtocal.e_code.e_exp_train_locked, "未解鎖" },
        { NetProtocal.e_code.e_exp_training_partner, "夥伴正在該位置修煉中" },
        { NetProtocal.e_code.e_exp_train_already_unlock, "已經解鎖" },
        { NetProtocal.e_code.e_exp_train_config_not_found, "配置未找到" },
        { NetProtocal.e_code.e_arena_buy_times_limit, "今日購買次數已達上限" },
        { NetProtocal.e_code.e_arena_have_times, "您還有挑戰次數,不需要購買" },
        { NetProtocal.e_code.e_arena_data_expired, "競技場數據過期" },
        { NetProtocal.e_code.e_arena_first_reward_have_reward, "競技場首次到達排行獎勵已經領取"},
        { NetProtocal.e_code.e_arena_first_reward_not_reach, "競技場首次排名獎勵還沒到達" },
        { NetProtocal.e_code.e_arena_bought, "已購買" },
        { NetProtocal.e_code.e_arena_refresh_cost_not_enough, "刷新消耗不足" },
        { NetProtocal.e_code.e_score_not_enough, "積分不足" },
        { NetProtocal.e_code.e_arena_player_rank_data_expired, "競技場排行榜玩家數據已過期" },
        { NetProtocal.e_code.e_arena_challenge_times_not_enough, "競技場挑戰次數不足" },
        { NetProtocal.e_code.e_arena_in_refresh_cd, "競技場刷新列表cd中" },
        { NetProtocal.e_code.e_arena_challenge_rank_change, "該玩家排名已發生變化" },
        { NetProtocal.e_code.e_arena_challenge_camp_change, "該玩家陣容已發生變化" },
        { NetProtocal.e_code.e_score_match_locked, "未解鎖" },
        { NetProtocal.e_code.e_score_match_not_sign_state, "不是報名階段" },
        { NetProtocal.e_code.e_score_match_signed_up, "已報名" },
        { NetProtocal.e_code.e_score_not_match_state, "不是匹配階段" },
        { NetProtocal.e_code.e_score_match_player_state, "玩家狀態不正確" },
        { NetProtocal.e_code.e_score_match_player_unsigned, "未報名" },
        { NetProtocal.e_code.e_score_match_count_not_enough, "挑戰次數不足,(當前版本為體力)" },
        { NetProtocal.e_code.e_score_match_punish_time, "逃跑懲罰中" },
        { NetProtocal.e_code.e_score_match_pos_incorrect, "陣容信息有誤" },
    };

    /// <summary>
    /// 通過code獲取錯誤信息
    /// </summary>
    /// <param name="ecode"></param>
    /// <returns></returns>
    public static string GetErrMsg(NetProtocal.e_code ecode)
    {
        // The empty-string start only gives ret a value before the call. TryGetValue overwrites
        // the out parameter on both a hit and a miss.
        string ret = string.Empty;
        // On a miss, TryGetValue sets ret to null. The fallback below is what keeps the method
        // from returning null for codes absent from msgDic.
        if (!ErrorMsg.msgDic.TryGetValue(ecode, out ret))
        {
            // Enum ToString gives the member name for a defined code, so an unmapped member named
            // e_foo would read "沒有配置該code：e_foo". A raw value with no named member, such as a
            // number cast to e_code, prints as its digits instead.
            ret = "沒有配置該code：" + ecode.ToString();
        }
        // The result is never null or empty: it is either one of the table's non-empty literals or
        // the fallback line.
        return ret;
    }

    /// <summary>
    /// 顯示服務端消息
    /// </summary>
    /// <param name="ecode"></param>
    public static void ShowErrMsg(NetProtocal.e_code ecode)
    {
        // The lookup goes through GetErrMsg, so unmapped codes still produce the fallback text
        // rather than nothing.
        string msg = GetErrMsg(ecode);

        // Only the resolved text is passed on, not the code. The display side can tell a mapped
        // message from the fallback only by its wording.
        GlobalFunction.ShowTipsWords(msg);
    }
}

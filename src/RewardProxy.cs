/*
 * Keeps a list of PvE battle records, grants rewards locally while offline, and syncs both with
 * the server. AddBattleHistory updates the in-memory list and mirrors each record to SqliteProxy.
 * c2s_pve_battle_reward later uploads the records whose trigger has fired; on a successful reply,
 * ClearBattleFormationList keeps only untriggered records in memory and rewrites the SQLite copy
 * to match. AddLocalReward applies a reward template's items directly to bag, player and partner
 * state when the socket is not connected. Failed replies for battle rewards and PvE upload retry
 * after three seconds, and s2c_reward_info turns a server reward into panel data for
 * ShowRewardPanel.
 */
using Assets.Game.Proxy.Player;
using NetProtocal;
using System;
using System.Collections.Generic;
using System.Linq;
using TDStruct;
using UnityEngine;

internal class RewardProxy : Proxy<RewardProxy>
{
    /// <summary>
    /// Battle records waiting for upload. AddBattleHistory and ClearBattleFormationList write each
    /// change here to the SQLite table as well.
    /// </summary>
    private List<p_battle> battleHistoryList = new List<p_battle>();
    /// <summary>
    /// Fixed item ids that GetTypeId returns in place of the server id for currency and exp reward
    /// types.
    /// </summary>
    public const int lingshi = 41000;
    public const int gold = 41001;
    public const int energe = 41002;
    public const int exp = 41003;
    public const int partnerExp = 41004;

    public RewardProxy()
    {
    }

    /// <summary>
    /// Binds each server reply number to its handler on this proxy.
    /// </summary>
    public override void Init()
    {
        base.RegisterNetMsg<s2c_upload_pve>(serviceNo.s2c_upload_pve, new Action<s2c_upload_pve>(this.s2c_upload_pve));
        base.RegisterNetMsg<s2c_reward_info>(serviceNo.s2c_reward_info, new Action<s2c_reward_info>(this.s2c_reward_info));
        base.RegisterNetMsg<s2c_pve_battle_reward>(serviceNo.s2c_pve_battle_reward, new Action<s2c_pve_battle_reward>(this.s2c_pve_battle_reward));
    }

    public void SetBattleHistoryList(List<p_battle> list)
    {
        // Assigns the caller's list object itself, so later adds and clears act on that same list.
        this.battleHistoryList = list;
    }

    public void AddBattleHistory(int triggerId, int battleId, List<long> partnerList)
    {
        p_battle info = new p_battle {
            trigger_id = triggerId,
            partner_unique_ids = partnerList,
            battle_id = battleId
        };
        // A record with a trigger is unique per trigger and battle pair, and a repeat replaces the
        // old entry. For example, adding trigger 7 with battle 3 twice leaves one record holding
        // the latest partners. Records with trigger 0 are always appended, so duplicates of them
        // can build up.
        if (triggerId != 0)
        {
            int index = this.battleHistoryList.FindIndex(oldInfo => (oldInfo.trigger_id == triggerId) && (oldInfo.battle_id == battleId));
            if (index == -1)
            {
                this.battleHistoryList.Add(info);
            }
            else
            {
                this.battleHistoryList[index] = info;
            }
        }
        else
        {
            this.battleHistoryList.Add(info);
        }
        // The SQLite write happens on every call, including replacements; how the table treats a
        // repeat is up to SqliteProxy.
        Proxy<SqliteProxy>.Instance.AddBattleHistory(info);
    }

    public void AddLocalReward(int rewardId, List<long> partnerList = null)
    {
        // Rewards are applied only while the socket is not in the connected state; when connected,
        // or when rewardId is 0, the call does nothing.
        if (NSocket.GetInstance().GetStatus() != NSocket.EStatus.e_connected)
        {
            if (rewardId != 0)
            {
                RewardTemplate template = Singleton<RewardConfig>.instance.Get(rewardId);
                List<RewardInfo> rewardList = template.GetRewardList();
                // flag records changes to player info fields, so the player record is saved to
                // SQLite once after the loop rather than once per item.
                bool flag = false;
                for (int i = 0; i < rewardList.Count; i++)
                {
                    RewardInfo info2 = rewardList[i];
                    switch (info2.type)
                    {
                        case e_reward_type.goods1:
                        case e_reward_type.trump1:
                        {
                            // Each goods or trump reward becomes a new bag entry with a fresh id,
                            // written to both the bag and SQLite. This path does not set flag
                            // because the goods are stored directly.
                            p_goods_info info = new p_goods_info {
                                id = Utility.GetNewId(),
                                goods_id = info2.id,
                                num = info2.num,
                                isNew = true
                            };
                            Proxy<BagProxy>.Instance.AddGoods(info, true, true);
                            Proxy<SqliteProxy>.Instance.AddGoods(info);
                            break;
                        }
                        case e_reward_type.gold1:
                            Proxy<PlayerProxy>.Instance.PlayerInfo.Gold += info2.num;
                            flag = true;
                            break;

                        case e_reward_type.lingshi1:
                            Proxy<PlayerProxy>.Instance.PlayerInfo.Lingshi += info2.num;
                            flag = true;
                            break;

                        case e_reward_type.exp1:
                            Proxy<PlayerProxy>.Instance.PlayerInfo.TotalExp += info2.num;
                            flag = true;
                            break;

                        // Partner exp is granted only when a partner list is passed; without one,
                        // this reward is skipped.
                        case e_reward_type.partner_exp1:
                            if (partnerList != null)
                            {
                                this.AddPartnerExp(partnerList, info2.num);
                            }
                            break;

                        case e_reward_type.major1:
                        {
                            // A major reward is built into an s2c_add_major message and handed to
                            // PlayerProxy's own handler, so the offline path goes through the same
                            // code as the server notice. The skill list comes from the skill
                            // config, keyed by the actor id and the player's randomId.
                            Assets.Game.Proxy.Player.ActorInfo info3 = new Assets.Game.Proxy.Player.ActorInfo(info2.id);
                            s2c_add_major message = new s2c_add_major {
                                major_info = new p_major { 
                                    major_id = info3.id,
                                    quality = info3.quality,
                                    skill_all_list = Singleton<ActorSkillTemplateConfig>.instance.Get(info2.id, Proxy<PlayerProxy>.Instance.PlayerInfo.randomId).ToList<int>(),
                                    skin_id = info3.cur_skin_id
                                }
                            };
                            Proxy<PlayerProxy>.Instance.s2c_add_major(message);
                            break;
                        }
                        case e_reward_type.pet1:
                        {
                            // The pet is built at the reward's level. Its skill list is the active
                            // skills followed by the passive skills, and it is handed to
                            // PlayerProxy's handler in the same way as a major.
                            SoulPetInfo info4 = new SoulPetInfo(info2.id, info2.level);
                            List<int> list2 = new List<int>();
                            list2.AddRange(info4.ActivSkills);
                            list2.AddRange(info4.PassiveSkills);
                            s2c_add_pet_notice notice = new s2c_add_pet_notice {
                                pet_info = new p_pet { 
                                    id = info4.id,
                                    pet_id = info4.cfg.Pet_id,
                                    attr_list = info4.Attr_list,
                                    skill_id_list = list2,
                                    exp = info4.TotalExp
                                }
                            };
                            Proxy<PlayerProxy>.Instance.s2c_add_pet_notice(notice);
                            // A current pet id of 0 means none is selected, so the first pet
                            // received becomes current; that is a player info change and sets
                            // flag.
                            if (Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetId == 0L)
                            {
                                Proxy<PlayerProxy>.Instance.PlayerInfo.CurSoulPetId = info4.id;
                                flag = true;
                            }
                            break;
                        }
                    }
                }
                if (flag)
                {
                    Proxy<SqliteProxy>.Instance.SavePlayerInfo();
                }
                // The bag update notice goes out for any nonzero reward id, even when the template
                // held no goods.
                GlobalFunction.SendNotification(ENotificationIDs.ui_bag_update_item_list, null);
            }
        }
    }

    /// <summary>
    /// Adds the full amount to each listed partner whose level is below the cap for its star count;
    /// the amount is not split between partners, and partners at or above the cap get nothing.
    /// </summary>
    private void AddPartnerExp(List<long> partnerList, int exp)
    {
        for (int i = 0; i < partnerList.Count; i++)
        {
            Assets.Game.Proxy.Player.PartnerInfo partner = Proxy<PlayerProxy>.Instance.GetPartnerInfo(partnerList[i]);
            int limitLevel = Singleton<PartnerStarLimitLvConfig>.instance.Get(partner.star);
            if (partner.Level < limitLevel)
            {
                partner.TotalExp += exp;
            }
        }
    }

    public override void Clear()
    {
        this.battleHistoryList = new List<p_battle>();
    }

    /// <summary>
    /// Returns true when nothing needs sending (an empty list, or no record passes the filter) and
    /// false after a request goes out, so the caller knows whether a reply is pending.
    /// </summary>
    public bool c2s_pve_battle_reward()
    {
        if (this.battleHistoryList.Count == 0)
        {
            return true;
        }
        // Records with trigger 0 are always sent; records tied to a trigger are sent only once
        // TriggerProxy reports that trigger as fired.
        List<p_battle> list = this.battleHistoryList.FindAll(delegate (p_battle battleInfo) {
            if (battleInfo.trigger_id != 0)
            {
                return Proxy<TriggerProxy>.Instance.IsTriggered(battleInfo.trigger_id);
            }
            return true;
        });
        if (list.Count == 0)
        {
            return true;
        }
        c2s_pve_battle_reward reward = new c2s_pve_battle_reward {
            battle = list
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_pve_battle_reward, reward, true);
        return false;
    }

    private void s2c_pve_battle_reward(s2c_pve_battle_reward s2c)
    {
        // On error, shows the message and calls c2s_pve_battle_reward again after 3 seconds. The
        // retry rebuilds the filtered list from the current history, so it may find nothing to
        // send.
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            Singleton<TimerManager>.instance.AddTimerAction(3f, delegate (object obj) {
                this.c2s_pve_battle_reward();
            }, null, false);
        }
        else
        {
            // On success, passes the reply to LoginProxy's sync state, then prunes the records
            // that were uploaded.
            Proxy<LoginProxy>.Instance.SetSyncState(s2c);
            this.ClearBattleFormationList();
        }
    }

    public void c2s_upload_pve(List<int> triggerIds = null)
    {
        // With no ids given, sends the last trigger of thread slots 0 through 4 plus the global
        // list from GetGlobalAlreadyTriggered(5). The retry in s2c_upload_pve passes null, so it
        // rebuilds this list too.
        if (triggerIds == null)
        {
            triggerIds = new List<int>();
            triggerIds.Add(Proxy<TriggerProxy>.Instance.GetThreadTriggerInfo(0).last);
            triggerIds.Add(Proxy<TriggerProxy>.Instance.GetThreadTriggerInfo(1).last);
            triggerIds.Add(Proxy<TriggerProxy>.Instance.GetThreadTriggerInfo(2).last);
            triggerIds.Add(Proxy<TriggerProxy>.Instance.GetThreadTriggerInfo(3).last);
            triggerIds.Add(Proxy<TriggerProxy>.Instance.GetThreadTriggerInfo(4).last);
            List<int> globalAlreadyTriggered = Proxy<TriggerProxy>.Instance.GetGlobalAlreadyTriggered(5);
            triggerIds.AddRange(globalAlreadyTriggered);
        }
        c2s_upload_pve pve = new c2s_upload_pve {
            trigger_ids = triggerIds
        };
        NSocket.GetInstance().SendData(serviceNo.c2s_upload_pve, pve, true);
    }

    private void ClearBattleFormationList()
    {
        // Keeps only records whose trigger has not fired. Whether trigger-0 records stay depends
        // on what IsTriggered returns for 0.
        List<p_battle> list = this.battleHistoryList.FindAll(battleInfo => !Proxy<TriggerProxy>.Instance.IsTriggered(battleInfo.trigger_id));
        this.battleHistoryList = new List<p_battle>(list);
        // The table is cleared and refilled from the kept list, so after this call SQLite holds
        // exactly what is in memory.
        Proxy<SqliteProxy>.Instance.ClearBattleHistory();
        for (int i = 0; i < this.battleHistoryList.Count; i++)
        {
            Proxy<SqliteProxy>.Instance.AddBattleHistory(this.battleHistoryList[i]);
        }
    }

    private void s2c_upload_pve(s2c_upload_pve s2c)
    {
        if (s2c.code != e_code.ok)
        {
            ErrorMsg.ShowErrMsg(s2c.code);
            Singleton<TimerManager>.instance.AddTimerAction(3f, delegate (object obj) {
                this.c2s_upload_pve(null);
            }, null, false);
        }
        else
        {
            Proxy<LoginProxy>.Instance.SetSyncState(s2c);
        }
    }

    private void s2c_reward_info(s2c_reward_info s2c)
    {
        // Title comes from the reward template, and each server reward becomes a RewardInfo whose
        // uid goes through GetTypeId.
        ui_reward.C_reward t_data = new ui_reward.C_reward();
        RewardTemplate template = Singleton<RewardConfig>.instance.Get(s2c.reward_id);
        t_data._rewardCfgId = s2c.reward_id;
        t_data._title = template.Name;
        t_data._list = new List<RewardInfo>();
        for (int i = 0; i < s2c.rewards.Count; i++)
        {
            e_reward_type reward_type = s2c.rewards[i].reward_type;
            RewardInfo item = new RewardInfo {
                type = reward_type,
                uid = GetTypeId(reward_type, s2c.rewards[i].id),
                num = s2c.rewards[i].num
            };
            t_data._list.Add(item);
        }
        this.ShowRewardPanel(t_data);
    }

    public void ShowRewardPanel(ui_reward.C_reward t_data)
    {
        // An empty list, or a list holding only one score reward, opens no panel.
        if (t_data._list.Count != 0)
        {
            if ((t_data._list.Count != 1) || (t_data._list[0].type != e_reward_type.score1))
            {
                RewardTemplate template = Singleton<RewardConfig>.instance.Get(t_data._rewardCfgId);
                // Pop_type 1, 2 and 4 open ui_reward through a notification, and 3 opens
                // ui_reward_message directly; any other value shows nothing.
                switch (template.Pop_type)
                {
                    case 1:
                    case 2:
                    case 4:
                        GlobalFunction.SendNotification(ENotificationIDs.OPEN_PANEL, new OpenPanelMsg("ui_reward", false, null, t_data));
                        break;

                    case 3:
                        ui_reward_message.OpenPanel(null, t_data);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Lingshi, gold, energy and exp types map to the fixed ids above, and every other type keeps
    /// its own id. For example, GetTypeId(gold1, 99) returns 41001, while GetTypeId(goods1, 99)
    /// returns 99.
    /// </summary>
    public static long GetTypeId(e_reward_type type, long uId)
    {
        long num = uId;
        switch (type)
        {
            case e_reward_type.lingshi1:
                return lingshi;

            case e_reward_type.gold1:
                return gold;

            case e_reward_type.energy1:
                return energe;

            case e_reward_type.exp1:
                return exp;
        }
        return num;
    }
}

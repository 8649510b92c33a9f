// Stand-in for the game server: what the PVE map saves (trigger progress, the traveller's node, the map objects) comes back at the next login; a won battle's reward is credited.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class MapRules
    {
        // The finished triggers as s2c_download_pve keeps them: the last one of each ordered thread (main,
        // branch1..branch4, by the id ranges of TriggerProxy) and the list of finished global ones.
        [Answers("c2s_upload_pve")]
        static void KeepTriggers(Exchange e)
        {
            foreach (int id in ((NetProtocal.c2s_upload_pve)e.Request).trigger_ids)
            {
                KeepTrigger(e.Own("s2c_download_pve"), id);
            }
        }

        // A won PVE battle finishes its trigger and credits its reward as the seed keeps it by battle id (the Reward
        // row's, which ui_battlewin has shown): gold and exp to the player, partner exp to each partner of the line-up.
        [Answers("c2s_pve_battle_reward")]
        static void KeepBattleTriggers(Exchange e)
        {
            foreach (NetProtocal.p_battle battle in ((NetProtocal.c2s_pve_battle_reward)e.Request).battle)
            {
                KeepTrigger(e.Own("s2c_download_pve"), battle.trigger_id);
                JObject reward = e.Seed("pve_battle_rewards")?[battle.battle_id.ToString()] as JObject;
                if (reward == null)
                {
                    continue;
                }
                e.Give(reward, false);
                foreach (JToken item in reward["rewards"].Where(r => (string)r["reward_type"] == "partner_exp1"))
                {
                    foreach (long id in battle.partner_unique_ids)
                    {
                        e.PartnerExp(Exchange.Find(e.Own("s2c_get_partner_list")["partner_list"], "id", id), (int)item["num"]);
                    }
                }
            }
        }

        [Answers("c2s_upload_pve_player_pos")]
        static void KeepPosition(Exchange e)
        {
            e.Own("s2c_download_pve_state")["pos"] = ((NetProtocal.c2s_upload_pve_player_pos)e.Request).pos;
        }

        [Answers("c2s_upload_pve_object_state")]
        static void KeepObjects(Exchange e)
        {
            e.Own("s2c_download_pve_state")["list"] = JArray.FromObject(((NetProtocal.c2s_upload_pve_object_state)e.Request).list);
        }

        private static void KeepTrigger(JObject progress, int id)
        {
            if (id >= 1000000)
            {
                JArray global = progress["global"] as JArray ?? new JArray();
                if (System.Array.IndexOf(global.ToObject<int[]>(), id) < 0)
                {
                    global.Add(id);
                }
                progress["global"] = global;
            }
            else if (id > 0 && id < 500000)
            {
                string[] threads = { "main", "branch1", "branch2", "branch3", "branch4" };
                progress[threads[id / 100000]] = id;
            }
        }
    }
}

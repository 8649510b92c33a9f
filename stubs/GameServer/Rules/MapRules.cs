// Stand-in for the game server: what the PVE map saves (trigger progress, the traveller's node, the map objects) comes back at the next login.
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

        // A won PVE battle finishes its trigger.
        [Answers("c2s_pve_battle_reward")]
        static void KeepBattleTriggers(Exchange e)
        {
            foreach (NetProtocal.p_battle battle in ((NetProtocal.c2s_pve_battle_reward)e.Request).battle)
            {
                KeepTrigger(e.Own("s2c_download_pve"), battle.trigger_id);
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

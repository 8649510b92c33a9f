// Stand-in for the game server: a wonderland's opened chests and its pass, kept on the account's own list, and the seeded reward each one gives.
using System.Linq;
using Newtonsoft.Json.Linq;
using NetProtocal;

namespace GameServer
{
    static class WonderRules
    {
        // The account's entry for a wonderland in its own s2c_get_wonderland_list, made on first use.
        private static JObject Wonderland(Exchange e, int id)
        {
            JObject own = e.Own("s2c_get_wonderland_list");
            JArray list = own["wonderland_list"] as JArray;
            if (list == null)
            {
                own["wonderland_list"] = list = new JArray();
            }
            JObject entry = list.Children<JObject>().FirstOrDefault(w => (int)w["wonderland_id"] == id);
            if (entry == null)
            {
                entry = new JObject { ["wonderland_id"] = id, ["pass_reward"] = 0, ["opened_boxes"] = new JArray() };
                list.Add(entry);
            }
            return entry;
        }

        private static void Reward(Exchange e, string key)
        {
            JToken reward = e.Seed("wonderland_rewards")?[key];
            if (reward != null)
            {
                e.Push(Exchange.Make<s2c_reward_info>(reward));
            }
        }

        // A chest opens once: it joins the wonderland's opened boxes and gives what the seed says it holds.
        [Answers("c2s_wonderland_open_box")]
        static void OpenBox(Exchange e)
        {
            c2s_wonderland_open_box request = (c2s_wonderland_open_box)e.Request;
            JArray opened = (JArray)Wonderland(e, request.wonderland_id)["opened_boxes"];
            if (opened.Any(b => (int)b == request.box_id))
            {
                return;
            }
            opened.Add(request.box_id);
            Reward(e, "box " + request.box_id);
        }

        // The first pass takes the pass reward; the wonderland is passed from then on.
        [Answers("c2s_wonderland_pass")]
        static void Pass(Exchange e)
        {
            c2s_wonderland_pass request = (c2s_wonderland_pass)e.Request;
            JObject entry = Wonderland(e, request.wonderland_id);
            if ((int)entry["pass_reward"] == 1)
            {
                return;
            }
            entry["pass_reward"] = 1;
            Reward(e, "pass " + request.wonderland_id);
        }
    }
}

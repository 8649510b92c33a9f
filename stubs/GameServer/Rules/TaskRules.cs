// Stand-in for the game server: what the daily tasks, secret chapters, side quests and achievements change on the account's own lists.
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class TaskRules
    {
        // A daily task's reward taken: a finished one's seeded reward is credited and shown, the task is marked taken and
        // the activity points its seed entry names are added.
        [Answers("c2s_task_daily_reward")]
        static void DailyReward(Exchange e)
        {
            JObject own = e.Own("s2c_get_daily_task_list");
            int id = ((NetProtocal.c2s_task_daily_reward)e.Request).task_id;
            foreach (JToken task in own["daily_task_list"] ?? new JArray())
            {
                if ((int)task["task_id"] == id)
                {
                    Give(e, (string)task["state"] == "finish_not_reward", "s2c_task_daily_reward", id, true);
                    task["state"] = "reward";
                    own["total_active"] = (int)(own["total_active"] ?? 0) + (int)(task["active"] ?? 0);
                }
            }
        }

        // An activity chest opened: its id joins the opened ones and, the first time, its seeded reward is credited (the
        // client shows the pop-up from the reply).
        [Answers("c2s_task_daily_active_reward")]
        static void ActiveReward(Exchange e)
        {
            int id = ((NetProtocal.c2s_task_daily_active_reward)e.Request).active_id;
            JArray opened = Exchange.List(e.Own("s2c_get_daily_task_list"), "reward_active_id_list");
            Give(e, !opened.Any(o => (int)o == id), "s2c_task_daily_active_reward", id, false);
            opened.Add(id);
        }

        // A secret chapter's reward taken: a finished one's seeded reward is credited and shown, the chapter is marked taken.
        [Answers("c2s_task_secret_reward")]
        static void SecretReward(Exchange e)
        {
            int id = ((NetProtocal.c2s_task_secret_reward)e.Request).id;
            foreach (JToken item in e.Own("s2c_get_task_secret_reward")["secret_reward_list"] ?? new JArray())
            {
                if ((int)item["id"] == id)
                {
                    Give(e, (string)item["state"] == "finish_not_reward", "s2c_task_secret_reward", id, true);
                    item["state"] = "reward";
                }
            }
        }

        // An achievement's reward taken: a reached one's (2) seeded reward is credited and shown, it is marked taken (3), and
        // the seeded update that this first claim brings is pushed and kept.
        [Answers("c2s_get_achieve_reward")]
        static void AchieveReward(Exchange e)
        {
            JObject own = e.Own("s2c_achieve_list");
            JArray list = Exchange.List(own, "achieve_list");
            int id = ((NetProtocal.c2s_get_achieve_reward)e.Request).achieveID;
            foreach (JToken item in list)
            {
                if ((int)item["achieveID"] == id)
                {
                    Give(e, (int)item["state"] == 2, "s2c_get_achieve_reward", id, true);
                    item["state"] = 3;
                }
            }
            JArray update = new JArray();
            foreach (JToken item in e.Seed("s2c_update_achieve")?["achieve"] ?? new JArray())
            {
                if (Find(list, "achieveID", (int)item["achieveID"]) == null)
                {
                    list.Add(item.DeepClone());
                    update.Add(item.DeepClone());
                }
            }
            if (update.Count > 0)
            {
                e.Push(Exchange.Make<NetProtocal.s2c_update_achieve>(new JObject { ["achieve"] = update }));
            }
        }

        // The side quests the client saves, kept by id, so that the list at the next login holds them all.
        [Answers("c2s_update_story_list")]
        static void StoryList(Exchange e)
        {
            Merge(e, "story_list", ((NetProtocal.c2s_update_story_list)e.Request).story_list, "id", null);
        }

        // The quest items and partners the client saves, kept by id and type.
        [Answers("c2s_update_story_data_list")]
        static void StoryDataList(Exchange e)
        {
            Merge(e, "data_list", ((NetProtocal.c2s_update_story_data_list)e.Request).data_list, "id", "type");
        }

        private static void Merge<T>(Exchange e, string field, System.Collections.Generic.List<T> items, string key, string key2)
        {
            JObject own = e.Own("s2c_get_story_branch");
            JArray list = Exchange.List(own, field);
            foreach (T item in items)
            {
                JObject value = JObject.FromObject(item);
                JToken old = Find(list, key, (int)value[key], key2, key2 == null ? 0 : (int)value[key2]);
                if (old != null)
                {
                    old.Replace(value);
                }
                else
                {
                    list.Add(value);
                }
            }
        }

        // Credits the reward the seed keeps under reply for id, when owed (not yet taken).
        private static void Give(Exchange e, bool owed, string reply, int id, bool popUp)
        {
            JObject reward = e.Seed(reply)?["reward"]?[id.ToString()] as JObject;
            if (owed && reward != null)
            {
                e.Give(reward, popUp);
            }
        }

        private static JToken Find(JArray list, string key, int value, string key2 = null, int value2 = 0)
        {
            foreach (JToken item in list)
            {
                if ((int)item[key] == value && (key2 == null || (int)item[key2] == value2))
                {
                    return item;
                }
            }
            return null;
        }
    }
}

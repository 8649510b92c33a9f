// Stand-in for the game server: what the trial tower's events change on the account's own trial package (s2c_trial_reward:
// score, rewards, blessings) and shop, and the package sent before the reply that shows the change; the team's HP kept
// between fights; a node's fight is the server-driven battle (PvpRules) against the monsters the floor's event list
// gives that node.
using System.Collections.Generic;
using System.Linq;
using Battle;
using Newtonsoft.Json.Linq;
using NetProtocal;

namespace GameServer
{
    static class TrialRules
    {
        // A new run starts from the seeded package and shop, which the client is sent, and the team at full HP; it
        // takes the trial's energy (trial_energy, by trial id, as its Trial row states it).
        [Answers("c2s_trial_register")]
        static void Register(Exchange e)
        {
            e.Account.Own["s2c_trial_reward"] = (JObject)e.Seed("s2c_trial_reward").DeepClone();
            e.Account.Own.Remove("s2c_trial_shop_list");
            e.Account.Own["trial_floor"] = new JObject { ["events"] = "s2c_trial_register" };
            e.Account.Own["trial_hp"] = new JObject();
            Package(e);
            e.Attr(attr_key.energy, -(int)e.Seed("trial_energy")[((c2s_trial_register)e.Request).trial_id.ToString()]);
        }

        // A new floor has a new shop and its own events.
        [Answers("c2s_trial_next_floor")]
        static void NextFloor(Exchange e)
        {
            e.Account.Own.Remove("s2c_trial_shop_list");
            e.Account.Own["trial_floor"] = new JObject { ["events"] = "s2c_trial_next_floor" };
        }

        // The request's line-up against the monsters of the node at pos, as the floor's seeded event list has them; the
        // team starts at its kept HP with the battle buffs of the package's blessings and curios (trial_battle_buffs, by
        // blessing id and by reward id, as the TrialBuff and TrialRewardType rows state them; a curio once a piece).
        [Answers("c2s_trial_camp_battle")]
        static void Battle(Exchange e)
        {
            c2s_trial_camp_battle request = (c2s_trial_camp_battle)e.Request;
            JObject floor = e.Own("trial_floor");
            floor["pos"] = request.pos;
            floor["team"] = new JArray(request.formation.partner_pos.Select(p => p.partner_unique_id).Prepend(request.formation.major_id));
            JToken node = e.Seed((string)floor["events"])["event_list"].First(n => (int)n["pos"] == request.pos);
            JToken seed = e.Seed("s2c_pvp_battle_info");
            List<c_battle_actor_info> monsters = node["kill_mon_list"]["batch_list"].SelectMany(b => b["mon_id_list"])
                .Select(id => PvpRules.Actor(seed, "monster", (int)id, (int)id, 0, BattleActorType.Monster)).ToList();
            JObject package = e.Own("s2c_trial_reward");
            JObject hp = e.Own("trial_hp");
            JToken buffs = e.Seed("trial_battle_buffs");
            lock (e.Account)
            {
                PvpRules.StartBattle(e, BattleType.PVP_Trial, JObject.FromObject(request.formation), monsters, new JObject { ["player_id"] = 0 }, info =>
                {
                    info.left_all_buffs.AddRange(package["buff_id_list"].Select(id => (int)buffs["blessing:" + id]));
                    info.left_random_buffs.AddRange(package["reward_list"].Where(r => buffs["curio:" + r["reward_id"]] != null)
                        .SelectMany(r => Enumerable.Repeat((int)buffs["curio:" + r["reward_id"]], (int)r["num"])));
                    foreach (c_battle_actor_info actor in info.actor_infos_left.Where(a => hp[a.id.ToString()] != null))
                    {
                        actor.attrib_info.cur_hp = (int)hp[actor.id.ToString()];
                    }
                });
            }
        }

        // The fight's end (PvpRules): the team's HP after it (the seed's, trial_battle_hp, by actor or partner id, kept), its
        // result with the seed's buff and, once won, the seed's score for a fight.
        internal static void BattleEnd(Exchange e, bool won)
        {
            JObject floor = e.Own("trial_floor");
            JToken hp = e.Seed("trial_battle_hp");
            s2c_trial_refresh_hp refresh = new s2c_trial_refresh_hp();
            refresh.hp_list.AddRange(floor["team"].Where(id => hp[(string)id] != null).Select(id => new p_trial_hp { id = (long)id, hp = (int)hp[(string)id] }));
            refresh.hp_list.ForEach(h => e.Own("trial_hp")[h.id.ToString()] = h.hp);
            e.Push(refresh);
            s2c_trial_battle_result result = Exchange.Make<s2c_trial_battle_result>(e.Seed("s2c_trial_battle_result"));
            result.pos = (int)floor["pos"];
            result.result = won ? 1 : 0;
            e.Push(result);
            if (won)
            {
                Gain(e, new List<p_trial_reward>(), (int)e.Seed("trial_battle_score"));
            }
        }

        [Answers("c2s_trial_buji")]
        static void Supply(Exchange e)
        {
            Gain(e, ((s2c_trial_buji)e.Reply).reward_list, 0);
        }

        // Opening a sealed box spends a seal charm.
        [Answers("c2s_trial_open_box")]
        static void OpenBox(Exchange e)
        {
            s2c_trial_open_box reply = (s2c_trial_open_box)e.Reply;
            if (((c2s_trial_open_box)e.Request).use_seal == 1)
            {
                Add(e, "qifengfu", -1);
            }
            Gain(e, reply.reward_list, reply.add_score);
        }

        // The mystery area is opened with a seal charm.
        [Answers("c2s_trial_open_jiejie")]
        static void OpenMysteryArea(Exchange e)
        {
            s2c_trial_open_jiejie reply = (s2c_trial_open_jiejie)e.Reply;
            Add(e, "qifengfu", -1);
            Gain(e, reply.reward_list, reply.add_score);
        }

        // The chosen blessing (the request's buff_id, echoed in the reply) joins the package's blessings.
        [Answers("c2s_trial_jiachi_select")]
        static void SelectBlessing(Exchange e)
        {
            ((JArray)e.Own("s2c_trial_reward")["buff_id_list"]).Add(((c2s_trial_jiachi_select)e.Request).buff_id);
            Package(e);
        }

        // The goods at the request's index are sold once for their seeded price in trial score: a blessing ("buff") or
        // "num" of the reward.
        [Answers("c2s_trial_shop_buy")]
        static void Buy(Exchange e)
        {
            JObject goods = e.Own("s2c_trial_shop_list")["shop_list"].Children<JObject>().FirstOrDefault(g => (int)g["index"] == ((c2s_trial_shop_buy)e.Request).index);
            if (goods == null || (int)goods["is_buy"] == 1)
            {
                ((s2c_trial_shop_buy)e.Reply).code = e_code.e_config_error;
                return;
            }
            goods["is_buy"] = 1;
            JObject package = e.Own("s2c_trial_reward");
            package["score"] = (int)package["score"] - (int)goods["price"];
            if (goods["buff"] != null)
            {
                ((JArray)package["buff_id_list"]).Add((int)goods["reward_id"]);
            }
            else
            {
                Add(e, (int)goods["reward_id"], (int)goods["num"]);
            }
            Package(e);
        }

        // A recover item is spent; the healed one's HP is the seeded one (trial_recover_hp, by actor or partner id), kept.
        [Answers("c2s_trial_use_recover")]
        static void UseRecover(Exchange e)
        {
            s2c_trial_use_recover reply = (s2c_trial_use_recover)e.Reply;
            reply.new_hp = (int)e.Seed("trial_recover_hp")[reply.id.ToString()];
            e.Own("trial_hp")[reply.id.ToString()] = reply.new_hp;
            Add(e, "recover", -1);
            Package(e);
        }

        private static void Gain(Exchange e, System.Collections.Generic.List<p_trial_reward> rewards, int score)
        {
            JObject package = e.Own("s2c_trial_reward");
            package["score"] = (int)package["score"] + score;
            foreach (p_trial_reward reward in rewards)
            {
                Add(e, reward.reward_id, reward.num);
            }
            Package(e);
        }

        // The seeded reward id of a kind (trial_reward_ids: "recover", "qifengfu", …).
        private static void Add(Exchange e, string kind, int num)
        {
            Add(e, (int)e.Seed("trial_reward_ids")[kind], num);
        }

        private static void Add(Exchange e, int rewardId, int num)
        {
            JArray rewards = (JArray)e.Own("s2c_trial_reward")["reward_list"];
            JObject stack = rewards.Children<JObject>().FirstOrDefault(r => (int)r["reward_id"] == rewardId);
            if (stack == null)
            {
                rewards.Add(new JObject { ["reward_id"] = rewardId, ["num"] = num });
                return;
            }
            stack["num"] = (int)stack["num"] + num;
        }

        private static void Package(Exchange e)
        {
            e.Notice(Exchange.Make<s2c_trial_reward>(e.Own("s2c_trial_reward")));
        }
    }
}

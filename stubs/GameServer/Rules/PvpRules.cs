// Stand-in for the game server: the arena (times, first-rank rewards, shop) and the realtime season (its phases by
// the seed's periods, sign-up, line-up, matching) and global PVP's queue, stated on the account's own lists.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NetProtocal;

namespace GameServer
{
    static class PvpRules
    {
        // The day's next buy at the seed's price (ArenaBuyTimes' row of that count, the last row's past them): the
        // times fill up, the gold drops.
        [Answers("c2s_buy_arena_times")]
        static void BuyArenaTimes(Exchange e)
        {
            JObject info = e.Own("s2c_get_arena_info");
            JToken seed = e.Seed("s2c_buy_arena_times");
            JArray prices = (JArray)seed["prices"];
            int bought = (int?)info["have_buy_times"] ?? 0;
            info["have_buy_times"] = bought + 1;
            info["left_times"] = seed["times"];
            PayGold(e, (int)prices[Math.Min(bought, prices.Count - 1)]);
        }

        // A claimed first-rank reward is kept, so the panel offers the next one, and its gold (RewardTemplate's, as the
        // seed states it) is given.
        [Answers("c2s_arena_first_rank_reward")]
        static void FirstRankReward(Exchange e)
        {
            int reward = ((c2s_arena_first_rank_reward)e.Request).reward_id;
            Own(e, "s2c_get_arena_info", "reward_id_list").Add(reward);
            PayGold(e, -((int?)e.Seed("s2c_arena_first_rank_reward")["gold"][reward.ToString()] ?? 0));
        }

        // The slot at pos (from 1) is sold for its price in its score; without enough of that score nothing is sold.
        [Answers("c2s_buy_arena_product")]
        static void BuyArenaProduct(Exchange e)
        {
            JToken slot = Own(e, "s2c_get_arena_shop", "info")[((c2s_buy_arena_product)e.Request).pos - 1];
            JToken score = Score(e, (int)slot["score_type"]);
            if ((int)score["score"] < (int)slot["num"])
            {
                ((s2c_buy_arena_product)e.Reply).code = e_code.e_player_score_not_enough;
                return;
            }
            slot["state"] = 1;
            score["score"] = (int)score["score"] - (int)slot["num"];
            e.Push(new s2c_update_score { score_info = score.ToObject<p_score>() });
        }

        // The refresh costs the seed's price (ArenaShopRefresh's); the refreshed shelf (the seed's) is the account's
        // shelf from now on.
        [Answers("c2s_refresh_arena_shop")]
        static void RefreshArenaShop(Exchange e)
        {
            s2c_refresh_arena_shop reply = (s2c_refresh_arena_shop)e.Reply;
            JToken cost = e.Seed("s2c_refresh_arena_shop")["cost"];
            JToken score = Score(e, (int)cost["score_type"]);
            if ((int)score["score"] < (int)cost["num"])
            {
                reply.code = e_code.e_player_score_not_enough;
                return;
            }
            score["score"] = (int)score["score"] - (int)cost["num"];
            e.Notice(new s2c_update_score { score_info = score.ToObject<p_score>() });
            e.Own("s2c_get_arena_shop")["info"] = JArray.FromObject(reply.info);
        }

        // The list is as of now, so the client keeps it for its refresh time.
        [Answers("c2s_get_arena_rank")]
        static void ArenaRank(Exchange e)
        {
            ((s2c_get_arena_rank)e.Reply).update_time = Now();
        }

        // A player of the challenge list or the rank list, as those lists hold them.
        [Answers("c2s_get_arena_player_info")]
        static void ArenaPlayerInfo(Exchange e)
        {
            long id = ((c2s_get_arena_player_info)e.Request).player_id;
            JToken player = Own(e, "s2c_get_arena_challenge_list", "arena_player_list").Concat(Own(e, "s2c_get_arena_rank", "rank_player_list"))
                .First(p => (long)p["player_id"] == id);
            ((s2c_get_arena_player_info)e.Reply).arena_player_info = player.ToObject<p_arena_player_info>();
        }

        [Answers("c2s_get_realtime_pvp_state")]
        static void RealtimeState(Exchange e)
        {
            int next;
            ((s2c_get_realtime_pvp_state)e.Reply).state1 = Season(e, out next);
        }

        [Answers("c2s_get_realtime_pvp_info")]
        static void RealtimeInfo(Exchange e)
        {
            s2c_get_realtime_pvp_info reply = (s2c_get_realtime_pvp_info)e.Reply;
            int next;
            reply.state1 = Season(e, out next);
            reply.next_period_time = next;
        }

        [Answers("c2s_realtime_pvp_sign")]
        static void RealtimeSign(Exchange e)
        {
            e.Own("s2c_get_realtime_pvp_info")["sign"] = 1;
        }

        [Answers("c2s_realtime_pvp_camp")]
        static void RealtimeCamp(Exchange e)
        {
            e.Own("s2c_get_realtime_pvp_info")["formation"] = JObject.FromObject(((c2s_realtime_pvp_camp)e.Request).formation);
        }

        // A signed player in the matching phase waits the seed's seconds; then the seed's opponent is met, or with
        // none the wait is over. Cancelling before that ends the wait.
        [Answers("c2s_realtime_pvp_match")]
        static void RealtimeMatch(Exchange e)
        {
            JObject info = e.Own("s2c_get_realtime_pvp_info");
            int next;
            if ((int?)info["sign"] != 1 || Season(e, out next) != realtime_pvp_state.e_state_match)
            {
                ((s2c_realtime_pvp_match)e.Reply).code = e_code.e_score_match_player_unsigned;
                return;
            }
            int match = (int)info["matching"] + 1;
            info["matching"] = match;
            e.Later((int)e.Seed("s2c_realtime_pvp_match")["seconds"] * 1000, () =>
            {
                if ((int)info["matching"] != match)
                {
                    return null;
                }
                info["matching"] = match + 1;
                JToken opponent = e.Own("s2c_realtime_pvp_get_base_info")["info2"];
                if (opponent == null)
                {
                    return new s2c_realtime_pvp_match_over_time();
                }
                return null;
            });
        }

        [Answers("c2s_realtime_pvp_cancel_match")]
        static void RealtimeCancelMatch(Exchange e)
        {
            JObject info = e.Own("s2c_get_realtime_pvp_info");
            info["matching"] = (int)info["matching"] + 1;
        }

        // The player's own line of the season (info1) beside the opponent's (info2, the seed's).
        [Answers("c2s_realtime_pvp_get_base_info")]
        static void RealtimeBaseInfo(Exchange e)
        {
            ((s2c_realtime_pvp_get_base_info)e.Reply).info1 = e.Own("s2c_get_realtime_pvp_info")["rank"].ToObject<p_realtime_pvp_rank>();
        }

        [Answers("c2s_pvp_global_join")]
        static void GlobalJoin(Exchange e)
        {
            e.Push(Exchange.Make<s2c_pvp_global_join_result>(e.Seed("s2c_pvp_global_join_result")));
        }

        [Answers("c2s_pvp_global_leav")]
        static void GlobalLeave(Exchange e)
        {
            e.Push(Exchange.Make<s2c_pvp_global_leav_result>(e.Seed("s2c_pvp_global_leav_result")));
        }

        // The season's phase and when it ends, by the seed's periods counted from the account's first look at the season.
        private static realtime_pvp_state Season(Exchange e, out int next)
        {
            JObject info = e.Own("s2c_get_realtime_pvp_info");
            if (info["season_start"] == null)
            {
                info["season_start"] = Now();
                info["matching"] = 0;
            }
            next = (int)info["season_start"];
            foreach (JToken period in (JArray)info["periods"])
            {
                next += (int)period["seconds"];
                if (Now() < next)
                {
                    return period["state1"].ToObject<realtime_pvp_state>();
                }
            }
            return realtime_pvp_state.e_state_end;
        }

        private static JToken Score(Exchange e, int type)
        {
            JArray scores = Own(e, "s2c_get_player_info", "score_list");
            JToken score = scores.FirstOrDefault(s => (int)s["score_type"] == type);
            if (score == null)
            {
                score = new JObject { ["score_type"] = type, ["score"] = 0 };
                scores.Add(score);
            }
            return score;
        }

        private static void PayGold(Exchange e, int gold)
        {
            JObject player = e.Own("s2c_get_player_info");
            player["gold"] = ((int?)player["gold"] ?? 0) - gold;
            s2c_refresh_player_attr attrs = new s2c_refresh_player_attr();
            attrs.attrs.Add(new p_player_attr { attr_key = attr_key.gold, attr_value = player["gold"].ToString() });
            e.Push(attrs);
        }

        private static JArray Own(Exchange e, string reply, string list)
        {
            JObject own = e.Own(reply);
            if (!(own[list] is JArray))
            {
                own[list] = new JArray();
            }
            return (JArray)own[list];
        }

        private static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }
    }
}

// Stand-in for the game server: the arena (times, first-rank rewards, shop, challenges, records) and the realtime
// season (its phases by the seed's periods, sign-up, line-up, matching) and global PVP's queue and match, stated on
// the account's own lists; and the server-driven PVP battle, played plainly (see Battle below).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json.Linq;
using Battle;
using NetProtocal;

namespace GameServer
{
    static class PvpRules
    {
        // The seed's log holds a defence the player has not seen: the first look at the arena tells of it.
        [Answers("c2s_get_arena_info")]
        static void ArenaInfo(Exchange e)
        {
            JObject info = e.Own("s2c_get_arena_info");
            if (info["told_challenged"] == null)
            {
                info["told_challenged"] = true;
                e.Push(new s2c_arena_be_challenge());
            }
        }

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
            e.Attr(attr_key.gold, -(int)prices[Math.Min(bought, prices.Count - 1)]);
        }

        // A claimed first-rank reward is kept, so the panel offers the next one, and its gold (RewardTemplate's, as the
        // seed states it) is given.
        [Answers("c2s_arena_first_rank_reward")]
        static void FirstRankReward(Exchange e)
        {
            int reward = ((c2s_arena_first_rank_reward)e.Request).reward_id;
            Exchange.List(e.Own("s2c_get_arena_info"), "reward_id_list").Add(reward);
            e.Attr(attr_key.gold, (int?)e.Seed("s2c_arena_first_rank_reward")["gold"][reward.ToString()] ?? 0);
        }

        // The slot at pos (from 1) is sold for its price in its score; without enough of that score nothing is sold.
        [Answers("c2s_buy_arena_product")]
        static void BuyArenaProduct(Exchange e)
        {
            JToken slot = Exchange.List(e.Own("s2c_get_arena_shop"), "info")[((c2s_buy_arena_product)e.Request).pos - 1];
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
            ((s2c_get_arena_rank)e.Reply).update_time = Exchange.Now();
        }

        // A player of the challenge list or the rank list, as those lists hold them.
        [Answers("c2s_get_arena_player_info")]
        static void ArenaPlayerInfo(Exchange e)
        {
            long id = ((c2s_get_arena_player_info)e.Request).player_id;
            JToken player = Exchange.List(e.Own("s2c_get_arena_challenge_list"), "arena_player_list").Concat(Exchange.List(e.Own("s2c_get_arena_rank"), "rank_player_list"))
                .First(p => (long)p["player_id"] == id);
            ((s2c_get_arena_player_info)e.Reply).arena_player_info = player.ToObject<p_arena_player_info>();
        }

        [Answers("c2s_get_realtime_pvp_state")]
        static void RealtimeState(Exchange e)
        {
            ((s2c_get_realtime_pvp_state)e.Reply).state1 = Season(e, out _);
        }

        [Answers("c2s_get_realtime_pvp_info")]
        static void RealtimeInfo(Exchange e)
        {
            s2c_get_realtime_pvp_info reply = (s2c_get_realtime_pvp_info)e.Reply;
            int next;
            reply.state1 = Season(e, out next);
            reply.next_period_time = next;
            reply.rank.name = e.Account.Nickname;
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
            e.Later((int)e.Seed("s2c_realtime_pvp_match")["seconds"] * 1000, l =>
            {
                if ((int)info["matching"] != match)
                {
                    return;
                }
                info["matching"] = match + 1;
                JToken opponent = l.Own("s2c_realtime_pvp_match")["opponent"];
                if (opponent == null)
                {
                    l.Push(new s2c_realtime_pvp_match_over_time());
                    return;
                }
                StartBattle(l, BattleType.PVP_Online, (JObject)info["formation"], opponent.ToObject<p_arena_player_info>());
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
            s2c_realtime_pvp_get_base_info reply = (s2c_realtime_pvp_get_base_info)e.Reply;
            reply.info1 = e.Own("s2c_get_realtime_pvp_info")["rank"].ToObject<p_realtime_pvp_rank>();
            reply.info1.name = e.Account.Nickname;
        }

        // Joined (the seed's result 1), the player waits the seed's seconds and meets the seed's opponent in a battle of
        // the join's line-up (pos 1 the hero, the partners after it); leaving before then ends the wait.
        [Answers("c2s_pvp_global_join")]
        static void GlobalJoin(Exchange e)
        {
            s2c_pvp_global_join_result result = Exchange.Make<s2c_pvp_global_join_result>(e.Seed("s2c_pvp_global_join_result"));
            e.Push(result);
            if (result.result != 1)
            {
                return;
            }
            List<c_pvp_pos> poses = ((c2s_pvp_global_join)e.Request).pvp_poses;
            JObject formation = new JObject
            {
                ["major_id"] = poses.First(p => p.pos == 1).id,
                ["partner_pos"] = new JArray(poses.Where(p => p.pos > 1).OrderBy(p => p.pos).Select(p => new JObject { ["partner_unique_id"] = p.id })),
            };
            JObject queue = e.Own("pvp_global");
            int match = ((int?)queue["matching"] ?? 0) + 1;
            queue["matching"] = match;
            JToken seed = e.Seed("pvp_global_match");
            e.Later((int)seed["seconds"] * 1000, l =>
            {
                if ((int)queue["matching"] == match)
                {
                    queue["matching"] = match + 1;
                    StartBattle(l, BattleType.PVP_Test, formation, seed["opponent"].ToObject<p_arena_player_info>());
                }
            });
        }

        [Answers("c2s_pvp_global_leav")]
        static void GlobalLeave(Exchange e)
        {
            JObject queue = e.Own("pvp_global");
            queue["matching"] = ((int?)queue["matching"] ?? 0) + 1;
            e.Push(Exchange.Make<s2c_pvp_global_leav_result>(e.Seed("s2c_pvp_global_leav_result")));
        }

        // The saved line-up is the one the challenges are fought with.
        [Answers("c2s_arena_camp")]
        static void ArenaCamp(Exchange e)
        {
            e.Own("s2c_get_arena_info")["formation"] = JObject.FromObject(((c2s_arena_camp)e.Request).formation);
        }

        // A challenge takes one time and starts the battle with the list's player or robot of that rank.
        [Answers("c2s_arena_challenge")]
        static void ArenaChallenge(Exchange e)
        {
            c2s_arena_challenge request = (c2s_arena_challenge)e.Request;
            JObject info = e.Own("s2c_get_arena_info");
            info["left_times"] = (int)info["left_times"] - 1;
            JToken opponent = Exchange.List(e.Own("s2c_get_arena_challenge_list"), "arena_player_list").First(p => (int)p["rank"] == request.challenge_rank);
            lock (e.Account)
            {
                StartBattle(e, BattleType.PVP_Offline, (JObject)info["formation"], opponent.ToObject<p_arena_player_info>());
            }
        }

        // A recorded battle of the account: its line-ups, commands and result.
        [Answers("c2s_pvp_record")]
        static void PvpRecord(Exchange e)
        {
            s2c_pvp_record reply = (s2c_pvp_record)e.Reply;
            JToken record = Exchange.List(e.Own("s2c_pvp_record"), "records").FirstOrDefault(r => (long)r["battle_info"]["pvp_id"] == ((c2s_pvp_record)e.Request).reocord_id);
            reply.result = record == null ? 0 : 1;
            reply.battle_info = record == null ? null : record["battle_info"].ToObject<c_battle_info>();
        }

        // Battle. The server-driven battle, played plainly. The line-ups are the account's saved one and the
        // opponent's (or a dungeon stage's or a trial node's monsters, DungeonRules, TrialRules), each actor as the seed states it (s2c_pvp_battle_info's actors, by kind and id). Every actor of
        // the seed runs at one speed, so the client orders them by battle id, highest first, round after round; the
        // server keeps that order. In a turn's select phase the player's actor waits for the client's command (with
        // auto on, or once the time is up, the server plays it); any other actor answers at once with the first
        // skill of its rows on the first standing actor of the other side. A hit actor of the seed's 1 hp falls (a hit
        // takes at least 1 hp); once a side has all fallen the server reports the winner, as the client's battle
        // has shown it.
        private static void StartBattle(Exchange e, BattleType type, JObject formation, p_arena_player_info opponent)
        {
            JToken seed = e.Seed("s2c_pvp_battle_info");
            List<c_battle_actor_info> right = new List<c_battle_actor_info>();
            c_player_module_info player = opponent.player_module_info;
            if (opponent.player_id > 0)
            {
                right.Add(Actor(seed, "rival_major", player.major_info.major_id, player.major_info.major_id, player.major_info.skin_id, BattleActorType.Major));
                foreach (p_partner partner in player.partner_list)
                {
                    right.Add(Actor(seed, "rival_partner", partner.id, partner.partner_id, partner.skin, BattleActorType.Partner));
                }
            }
            else
            {
                right.Add(Actor(seed, "robot_major", opponent.arena_major_robot_id, opponent.arena_major_robot_id, 0, BattleActorType.Major));
                foreach (p_arena_robot_partner partner in opponent.arena_partner_robot_list)
                {
                    right.Add(Actor(seed, "robot_partner", partner.robot_id, partner.robot_id, 0, BattleActorType.Partner));
                }
            }
            StartBattle(e, type, formation, right, JObject.FromObject(opponent));
        }

        // The battle of the account's line-up against the given side, whose player (player_id; 0 for monsters) is
        // the opponent; kept, if given, states what the account keeps for that battle (a trial's HP and blessings).
        internal static void StartBattle(Exchange e, BattleType type, JObject formation, List<c_battle_actor_info> right, JObject opponent, Action<c_battle_info> kept = null)
        {
            JToken seed = e.Seed("s2c_pvp_battle_info");
            JObject battle = e.Own("pvp_battle");
            battle.RemoveAll();
            List<c_battle_actor_info> left = new List<c_battle_actor_info>();
            JToken major = Exchange.List(e.Own("s2c_get_major_list"), "major_list").First(m => (long)m["major_id"] == (long)formation["major_id"]);
            left.Add(Actor(seed, "major", (int)major["major_id"], (int)major["major_id"], (int)major["skin_id"], BattleActorType.Major));
            foreach (JToken pos in formation["partner_pos"])
            {
                JToken partner = Exchange.List(e.Own("s2c_get_partner_list"), "partner_list").First(p => (long)p["id"] == (long)pos["partner_unique_id"]);
                left.Add(Actor(seed, "partner", (long)partner["id"], (int)partner["partner_id"], (int)partner["skin"], BattleActorType.Partner));
            }
            c_battle_info info = Exchange.Make<c_battle_info>(seed["battle"]);
            info.pvp_type = (int)type;
            info.pvp_id = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds().ToString();
            info.server_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            info.player_id_left = e.Account.Uid;
            info.player_id_right = (long)opponent["player_id"];
            JArray actors = new JArray();
            int battleId = 0;
            foreach (c_battle_actor_info actor in left.Concat(right))
            {
                actor.battle_id = ++battleId;
                actor.side = left.Contains(actor) ? (int)BattleSideType.Left : (int)BattleSideType.Right;
                actor.pos_id = actor.side == (int)BattleSideType.Left ? left.IndexOf(actor) : right.IndexOf(actor);
                actors.Add(new JObject
                {
                    ["battle_id"] = actor.battle_id,
                    ["side"] = actor.side,
                    ["skill"] = actor.skillIds[0],
                    ["falls"] = actor.attrib_info.hp == 1,
                });
            }
            info.actor_infos_left.AddRange(left);
            info.actor_infos_right.Add(new c_battle_actor_info_arr { actor_infos = right });
            kept?.Invoke(info);
            battle["info"] = JObject.FromObject(info);
            battle["actors"] = actors;
            battle["opponent"] = opponent;
            battle["cycle"] = new JArray();
            battle["turn"] = 0;
            battle["auto"] = 0;
            battle["token"] = Token();
            battle["waiting"] = false;
            e.Push(new s2c_pvp_battle_info { battle_info = info });
        }

        // An actor as the seed states its kind (the player's, a rival player's, a robot's or a monster) and id; the
        // skin the line-up gives, else the seed's.
        internal static c_battle_actor_info Actor(JToken seed, string kind, long id, int cfg, int skin, BattleActorType type)
        {
            JToken row = seed["actors"][kind + ":" + cfg];
            c_hero hero = Exchange.Make<c_hero>(row["hero"]);
            hero.id = id;
            hero.base_id = cfg;
            hero.skin = skin == 0 ? (int)row["skin"] : skin;
            hero.cur_hp = hero.hp;
            c_battle_actor_info actor = new c_battle_actor_info { id = id, actor_type = (int)type, battle_cfg_id = (int)row["battle_cfg_id"], cfg_id = cfg, attrib_info = hero, skin = hero.skin };
            actor.skillIds.AddRange(row["skills"].ToObject<List<int>>());
            hero.skills.AddRange(actor.skillIds);
            return actor;
        }

        // Loading: the client's progress is shown for both players, the opponent loading alongside.
        [Answers("c2s_pvp_loading_progress")]
        static void LoadingProgress(Exchange e)
        {
            s2c_pvp_loading_progress reply = (s2c_pvp_loading_progress)e.Reply;
            reply.player_id = e.Account.Uid;
            e.Push(new s2c_pvp_loading_progress { player_id = (long)e.Own("pvp_battle")["opponent"]["player_id"], progress = reply.progress });
        }

        // Both have loaded: the welcome, then the first turn.
        [Answers("c2s_pvp_loading_complete")]
        static void LoadingComplete(Exchange e)
        {
            lock (e.Account)
            {
                e.Push(State(e_pvp_state.lib_pvp_state_welcome, e_pvp_turn_state.lib_pvp_turn_state_none, 0, 0));
                e.Later(Time(e, "welcome_ms"), NextTurn);
            }
        }

        // The player's command for the actor that waits for it is the turn's command: its result, the attack and the
        // command itself (the reply); any other is refused and its reply dropped by the client (a server-auto one).
        [Answers("c2s_pvp_battle_command")]
        static void BattleCommand(Exchange e)
        {
            lock (e.Account)
            {
                JObject battle = e.Own("pvp_battle");
                s2c_pvp_battle_command command = (s2c_pvp_battle_command)e.Reply;
                bool waited = battle["waiting"] != null && (bool)battle["waiting"] && command.releaser_battle_id == (int)battle["releaser"];
                e.Notice(new s2c_pvp_battle_command_result { result = waited ? 1 : 2 });
                if (!waited)
                {
                    command.is_server_auto = 2;
                    return;
                }
                e.Notice(State(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack, (int)battle["turn"], 0));
                Attack(e, command);
            }
        }

        // Auto is kept for the player's actors; an actor already waiting is played at once.
        [Answers("c2s_pvp_autofight")]
        static void AutoFight(Exchange e)
        {
            lock (e.Account)
            {
                JObject battle = e.Own("pvp_battle");
                battle["auto"] = ((c2s_pvp_autofight)e.Request).is_auto;
                if (battle["waiting"] != null && (bool)battle["waiting"] && (int)battle["auto"] == 1)
                {
                    Play(e, 1);
                }
            }
        }

        // Leaving the battle loses it.
        [Answers("c2s_pvp_quit")]
        static void Quit(Exchange e)
        {
            lock (e.Account)
            {
                Finish(e, false);
            }
        }

        // The next turn of the order, or the end once a side has all fallen or the turns reach the battle's cap (a
        // loss, as the client's battle has it).
        private static void NextTurn(Exchange e)
        {
            JObject battle = e.Own("pvp_battle");
            if (battle["over"] != null)
            {
                return;
            }
            JArray actors = (JArray)battle["actors"];
            foreach (int side in new[] { (int)BattleSideType.Left, (int)BattleSideType.Right })
            {
                if (actors.All(a => (int)a["side"] != side || a["down"] != null))
                {
                    Finish(e, side == (int)BattleSideType.Right);
                    return;
                }
            }
            if ((int)battle["turn"] >= (int)battle["info"]["max_turns"])
            {
                Finish(e, false);
                return;
            }
            JArray cycle = (JArray)battle["cycle"];
            foreach (JToken gone in cycle.Where(id => actors.First(a => (int)a["battle_id"] == (int)id)["down"] != null).ToList())
            {
                gone.Remove();
            }
            if (cycle.Count == 0)
            {
                foreach (JToken actor in actors.Where(a => a["down"] == null).OrderByDescending(a => (int)a["battle_id"]))
                {
                    cycle.Add(actor["battle_id"]);
                }
            }
            JToken releaser = actors.First(a => (int)a["battle_id"] == (int)cycle[0]);
            cycle.RemoveAt(0);
            battle["releaser"] = releaser["battle_id"];
            int turn = (int)battle["turn"] + 1;
            battle["turn"] = turn;
            int token = Token();
            battle["token"] = token;
            e.Push(State(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_start, turn, 0));
            int select = Time(e, "select_ms");
            e.Push(State(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_select, turn, DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() + select));
            bool player = (int)releaser["side"] == (int)BattleSideType.Left;
            battle["waiting"] = player && (int)battle["auto"] == 0;
            e.Later((bool)battle["waiting"] ? select : Time(e, "think_ms"), l =>
            {
                if ((int)l.Own("pvp_battle")["token"] == token)
                {
                    Play(l, player ? 1 : 0);
                }
            });
        }

        // The server plays the turn's actor: the first skill of its rows on the first standing actor of the other side.
        private static void Play(Exchange e, int serverAuto)
        {
            JObject battle = e.Own("pvp_battle");
            JArray actors = (JArray)battle["actors"];
            JToken releaser = actors.First(a => (int)a["battle_id"] == (int)battle["releaser"]);
            JToken target = actors.First(a => (int)a["side"] != (int)releaser["side"] && a["down"] == null);
            s2c_pvp_battle_command command = new s2c_pvp_battle_command
            {
                releaser_battle_id = (int)releaser["battle_id"],
                skill_id = (int)releaser["skill"],
                click_target_battle_id = (int)target["battle_id"],
                is_server_auto = serverAuto,
            };
            command.target_battle_ids.Add(command.click_target_battle_id);
            e.Push(State(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_attack, (int)battle["turn"], 0));
            e.Push(command);
            Attack(e, command);
        }

        // The turn's command is kept for the record; its targets of 1 hp fall; after the skill's time the turn is over
        // and the next one follows.
        private static void Attack(Exchange e, s2c_pvp_battle_command command)
        {
            JObject battle = e.Own("pvp_battle");
            JArray actors = (JArray)battle["actors"];
            JArray commands = (JArray)((JObject)battle["info"])["battle_commands"];
            command.index = commands.Count + 1;
            command.server_time = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            command.player_id = (int)actors.First(a => (int)a["battle_id"] == command.releaser_battle_id)["side"] == (int)BattleSideType.Left
                ? e.Account.Uid : (long)battle["opponent"]["player_id"];
            commands.Add(JObject.FromObject(command));
            foreach (JToken actor in actors.Where(a => (bool)a["falls"] && command.target_battle_ids.Contains((int)a["battle_id"])))
            {
                actor["down"] = true;
            }
            battle["waiting"] = false;
            int token = Token();
            battle["token"] = token;
            e.Later(Time(e, "attack_ms"), l =>
            {
                if ((int)l.Own("pvp_battle")["token"] == token)
                {
                    l.Push(State(e_pvp_state.lib_pvp_state_play, e_pvp_turn_state.lib_pvp_turn_state_over, (int)battle["turn"], 0));
                    l.Later(Time(l, "over_ms"), NextTurn);
                }
            });
        }

        // The battle's end: the points of a realtime battle, a won arena challenge's rank (the opponent's, if higher),
        // its line in the log and its arena points (the seed's, as the win and lose panels show them), a trial or
        // dungeon fight's end (TrialRules, DungeonRules), the record for replays, and the result.
        private static void Finish(Exchange e, bool won)
        {
            JObject battle = e.Own("pvp_battle");
            if (battle["over"] != null || battle["info"] == null)
            {
                return;
            }
            battle["over"] = true;
            battle["token"] = Token();
            JObject info = (JObject)battle["info"];
            JToken opponent = battle["opponent"];
            c_pvp_result result = new c_pvp_result
            {
                srv_pvp_id = (string)info["pvp_id"],
                result = e_pvp_result.pvp_result_finished,
                winner = (int)(won ? e.Account.Uid : (long)opponent["player_id"]),
            };
            info["pvp_result"] = JObject.FromObject(result);
            if ((int)info["pvp_type"] == (int)BattleType.PVP_Online)
            {
                s2c_realtime_pvp_result points = Exchange.Make<s2c_realtime_pvp_result>(e.Seed("s2c_realtime_pvp_result")[won ? "win" : "lose"]);
                JToken rank = e.Own("s2c_get_realtime_pvp_info")["rank"];
                rank["score"] = (int)rank["score"] + points.base_score + points.seq_score + points.win_seq_score;
                rank["win_seq"] = won ? (int)rank["win_seq"] + 1 : 0;
                rank["max_win_seq"] = Math.Max((int)rank["max_win_seq"], (int)rank["win_seq"]);
                e.Push(points);
            }
            else if ((int)info["pvp_type"] == (int)BattleType.PVP_Offline)
            {
                JObject arena = e.Own("s2c_get_arena_info");
                int mine = (int)arena["rank"];
                int theirs = (int)opponent["rank"];
                bool rises = won && theirs < mine;
                if (rises)
                {
                    arena["rank"] = theirs;
                    arena["best_rank"] = Math.Min((int)arena["best_rank"], theirs);
                    Exchange.List(e.Own("s2c_get_arena_challenge_list"), "arena_player_list").First(p => (int)p["rank"] == theirs)["rank"] = mine;
                }
                JArray log = Exchange.List(e.Own("s2c_get_arena_log"), "log_list");
                log.Insert(0, new JObject
                {
                    ["log_id"] = log.Count + 1,
                    ["obj_nickname"] = (long)opponent["player_id"] > 0 ? opponent["player_module_info"]["nickname"] : opponent["robot_name"],
                    ["att_type"] = 1,
                    ["result"] = won ? 1 : 0,
                    ["rank"] = rises ? theirs : 0,
                    ["video_id"] = long.Parse((string)info["pvp_id"]),
                });
                JToken points = e.Seed("arena_points");
                JToken score = Score(e, (int)points["score_type"]);
                score["score"] = (int)score["score"] + (int)points[won ? "win" : "lose"];
                e.Push(new s2c_update_score { score_info = score.ToObject<p_score>() });
            }
            else if ((int)info["pvp_type"] == (int)BattleType.PVP_Trial)
            {
                TrialRules.BattleEnd(e, won);
            }
            else if ((int)info["pvp_type"] == (int)BattleType.Dungeon_Battle)
            {
                DungeonRules.BattleEnd(e, won);
            }
            Exchange.List(e.Own("s2c_pvp_record"), "records").Add(new JObject { ["battle_info"] = info });
            e.Push(new s2c_pvp_result { pvp_result = result });
        }

        // A timer acts only while the battle's token is the one it was set with, unique across battles.
        private static int s_Token;

        private static int Token()
        {
            return Interlocked.Increment(ref s_Token);
        }

        private static s2c_pvp_state_change State(e_pvp_state state, e_pvp_turn_state turn, int index, long willFinish)
        {
            return new s2c_pvp_state_change { pvp_state = state, pvp_turn_state = turn, turn_index = index, state_will_finish_time = willFinish };
        }

        private static int Time(Exchange e, string name)
        {
            return (int)e.Seed("s2c_pvp_battle_info")[name];
        }

        // The season's phase and when it ends, by the seed's periods counted from the account's first look at the season.
        private static realtime_pvp_state Season(Exchange e, out int next)
        {
            JObject info = e.Own("s2c_get_realtime_pvp_info");
            if (info["season_start"] == null)
            {
                info["season_start"] = Exchange.Now();
                info["matching"] = 0;
            }
            next = (int)info["season_start"];
            foreach (JToken period in (JArray)info["periods"])
            {
                next += (int)period["seconds"];
                if (Exchange.Now() < next)
                {
                    return period["state1"].ToObject<realtime_pvp_state>();
                }
            }
            return realtime_pvp_state.e_state_end;
        }

        private static JToken Score(Exchange e, int type)
        {
            JArray scores = Exchange.List(e.Own("s2c_get_player_info"), "score_list");
            JToken score = scores.FirstOrDefault(s => (int)s["score_type"] == type);
            if (score == null)
            {
                score = new JObject { ["score_type"] = type, ["score"] = 0 };
                scores.Add(score);
            }
            return score;
        }
    }
}

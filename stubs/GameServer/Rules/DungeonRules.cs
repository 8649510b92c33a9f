// Stand-in for the game server: the dungeon requests state their change on the account's own dungeon list, which answers c2s_get_dungeon_info from then on; a challenge starts its battle, whose end answers it.
using System.Collections.Generic;
using System.Linq;
using Battle;
using NetProtocal;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class DungeonRules
    {
        // The line-up saved for a dungeon type comes back with that type's info.
        [Answers("c2s_save_formation")]
        static void SaveFormation(Exchange e)
        {
            c2s_save_formation request = (c2s_save_formation)e.Request;
            JObject dungeon = Dungeon(e, request.type_id);
            if (dungeon != null)
            {
                dungeon["formation"] = JObject.FromObject(request.formation);
            }
        }

        // A challenge spends one count of the type asked (or of the type that holds its count) and starts the server-driven battle (PvpRules) of the
        // dungeon's saved line-up against the stage's monsters, as the seed states them by the stage's pos. Its reply
        // (s2c_challenge) comes at the battle's end (BattleEnd).
        [Answers("c2s_challenge")]
        static void Challenge(Exchange e)
        {
            c2s_challenge request = (c2s_challenge)e.Request;
            JObject dungeon = Dungeon(e, request.type_id);
            // The four element dungeons (types 3 to 6) spend the count kept under type 3, as the client charges them.
            JObject counted = Dungeon(e, request.type_id >= (int)DungeonType.e_yuan_shu_di && request.type_id <= (int)DungeonType.e_yuan_shu_feng ? (int)DungeonType.e_yuan_shu_di : request.type_id);
            counted["challenge_count"] = (int)counted["challenge_count"] - 1;
            JToken seed = e.Seed("s2c_pvp_battle_info");
            List<c_battle_actor_info> monsters = e.Seed("s2c_challenge")["monsters"][request.pos.ToString()]
                .Select(id => PvpRules.Actor(seed, "monster", (int)id, (int)id, 0, BattleActorType.Monster)).ToList();
            lock (e.Account)
            {
                PvpRules.StartBattle(e, BattleType.Dungeon_Battle, (JObject)dungeon["formation"], monsters, new JObject { ["player_id"] = 0 });
                e.Own("pvp_battle")["challenge"] = new JObject { ["type_id"] = request.type_id, ["pos"] = request.pos };
            }
        }

        // The challenge's reply, before the battle's result (PvpRules): a loss is e_dungeon_failed; a win of the
        // dungeon's last open stage opens the next one the seed has monsters for (e_dungeon_unlock_next, as the
        // client then moves its pos), any other win is ok.
        internal static void BattleEnd(Exchange e, bool won)
        {
            JToken challenge = e.Own("pvp_battle")["challenge"];
            JObject dungeon = Dungeon(e, (int)challenge["type_id"]);
            int pos = (int)challenge["pos"];
            s2c_challenge reply = new s2c_challenge { code = won ? e_code.ok : e_code.e_dungeon_failed };
            if (won && pos == (int)dungeon["pos"] && e.Seed("s2c_challenge")["monsters"][(pos + 1).ToString()] != null)
            {
                dungeon["pos"] = pos + 1;
                reply.code = e_code.e_dungeon_unlock_next;
            }
            e.Push(reply);
        }

        // A purchase adds the seeded number of counts for the seeded price of the day's next purchase in spirit stones
        // (the client's DungeonChallengeCount rows give the same), refused when the account has fewer.
        [Answers("c2s_buy_dungeon_challenge_count")]
        static void BuyChallengeCount(Exchange e)
        {
            JObject dungeon = Dungeon(e, ((c2s_buy_dungeon_challenge_count)e.Request).type_id);
            if (dungeon != null)
            {
                int price = (int)e.Seed("s2c_buy_dungeon_challenge_count")["prices"][(int)dungeon["buy_count"]];
                if ((int)e.Own("s2c_get_player_info")["lingshi"] < price)
                {
                    ((s2c_buy_dungeon_challenge_count)e.Reply).code = e_code.e_lingshi_not_enough;
                    return;
                }
                e.Attr(attr_key.lingshi, -price);
                dungeon["buy_count"] = (int)dungeon["buy_count"] + 1;
                dungeon["challenge_count"] = (int)dungeon["challenge_count"] + (int)e.Seed("s2c_buy_dungeon_challenge_count")["recovery_count"];
            }
        }

        private static JObject Dungeon(Exchange e, int type)
        {
            JArray dungeons = e.Own("s2c_get_dungeon_info")["dungeons"] as JArray;
            return dungeons == null ? null : dungeons.OfType<JObject>().FirstOrDefault(d => (int?)d["type_id"] == type);
        }
    }
}

// Stand-in for the game server: the dungeon requests state their change on the account's own dungeon list, which answers c2s_get_dungeon_info from then on; a challenge starts its battle.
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
        // dungeon's saved line-up against the stage's monsters, as the seed states them by the stage's pos.
        [Answers("c2s_challenge")]
        static void Challenge(Exchange e)
        {
            c2s_challenge request = (c2s_challenge)e.Request;
            JObject dungeon = Dungeon(e, request.type_id);
            // The four element dungeons (types 3 to 6) spend the count kept under type 3, as the client charges them.
            JObject counted = Dungeon(e, request.type_id >= 3 && request.type_id <= 6 ? 3 : request.type_id);
            counted["challenge_count"] = (int)counted["challenge_count"] - 1;
            JToken seed = e.Seed("s2c_pvp_battle_info");
            List<c_battle_actor_info> monsters = e.Seed("s2c_challenge")["monsters"][request.pos.ToString()]
                .Select(id => PvpRules.Actor(seed, "monster", (int)id, (int)id, 0, BattleActorType.Monster)).ToList();
            lock (e.Account)
            {
                PvpRules.StartBattle(e, BattleType.Dungeon_Battle, (JObject)dungeon["formation"], monsters, new JObject { ["player_id"] = 0 });
            }
        }

        // A purchase adds the seeded number of counts (the client's DungeonChallengeCount rows give the same).
        [Answers("c2s_buy_dungeon_challenge_count")]
        static void BuyChallengeCount(Exchange e)
        {
            JObject dungeon = Dungeon(e, ((c2s_buy_dungeon_challenge_count)e.Request).type_id);
            if (dungeon != null)
            {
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

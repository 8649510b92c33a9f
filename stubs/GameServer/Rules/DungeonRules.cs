// Stand-in for the game server: the dungeon requests state their change on the account's own dungeon list, which answers c2s_get_dungeon_info from then on.
using System.Linq;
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

        // A challenge spends one count of the type asked.
        [Answers("c2s_challenge")]
        static void Challenge(Exchange e)
        {
            JObject dungeon = Dungeon(e, ((c2s_challenge)e.Request).type_id);
            if (dungeon != null)
            {
                dungeon["challenge_count"] = (int)dungeon["challenge_count"] - 1;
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

// Stand-in for the game server: the main menu hub's pushes (system unlocks and guides kept for the next login, red tips,
// training slots, energy purchases, the chosen gift), stated on the account's own lists.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using NetProtocal;

namespace GameServer
{
    static class HubRules
    {
        // Every unlock the client reports is kept (one request carries only what changed), and all of them come back at login.
        [Answers("c2s_update_system_active")]
        static void KeepSystemActive(Exchange e)
        {
            JArray kept = Exchange.List(e.Own("s2c_download_guide_info"), "actives");
            foreach (system_active active in ((c2s_update_system_active)e.Request).actives)
            {
                Remove(kept, "id", active.id);
                kept.Add(new JObject { ["id"] = active.id, ["effect"] = active.effect });
            }
        }

        // So is every guide group's state (the client sends only the groups that changed).
        [Answers("c2s_update_guides")]
        static void KeepGuides(Exchange e)
        {
            JArray kept = Exchange.List(e.Own("s2c_download_guide_info"), "guide1");
            foreach (guide group in ((c2s_update_guides)e.Request).guide1)
            {
                Remove(kept, "id", group.id);
                kept.Add(new JObject { ["id"] = group.id, ["state"] = group.state });
            }
        }

        [Answers("c2s_download_guide_info")]
        static void GiveSystemActive(Exchange e)
        {
            s2c_download_guide_info reply = (s2c_download_guide_info)e.Reply;
            reply.actives.Clear();
            foreach (JToken active in Exchange.List(e.Own("s2c_download_guide_info"), "actives"))
            {
                reply.actives.Add(Exchange.Make<system_active>(active));
            }
            foreach (JToken group in Exchange.List(e.Own("s2c_download_guide_info"), "guide1"))
            {
                reply.guide1.RemoveAll(g => g.id == (int)group["id"]);
                reply.guide1.Add(Exchange.Make<guide>(group));
            }
        }

        // A slot's settled exp goes to its partner and the slot trains again from now; with nothing left to collect the red tip goes.
        [Answers("c2s_collect_train")]
        static void CollectTrain(Exchange e)
        {
            JArray slots = Exchange.List(e.Own("s2c_get_exp_train_info"), "train_info");
            JArray partners = Exchange.List(e.Own("s2c_get_partner_list"), "partner_list");
            foreach (int pos in ((c2s_collect_train)e.Request).collect_list)
            {
                JToken slot = Exchange.Find(slots, "pos_id", pos);
                JToken partner = slot == null ? null : Exchange.Find(partners, "id", (long)slot["partner_unique_id"]);
                if (partner == null)
                {
                    continue;
                }
                e.PartnerExp(partner, (int)slot["total_exp"]);
                slot["total_exp"] = 0;
                slot["set_time"] = slot["cal_time"] = Exchange.Now();
            }
            if (!slots.Any(s => (int)s["total_exp"] > 0))
            {
                RedTip(e, RedPointEnum.e_exp_room, 0);
            }
        }

        // The partner leaves the slot it trained in and starts in the new one.
        [Answers("c2s_put_on")]
        static void PutOn(Exchange e)
        {
            c2s_put_on request = (c2s_put_on)e.Request;
            JArray slots = Exchange.List(e.Own("s2c_get_exp_train_info"), "train_info");
            foreach (JToken held in slots.Where(s => (long)s["partner_unique_id"] == request.partner_unique_id).ToList())
            {
                held["partner_unique_id"] = 0;
                held["set_time"] = held["cal_time"] = held["total_exp"] = 0;
            }
            JToken slot = Exchange.Find(slots, "pos_id", request.pos);
            if (slot != null)
            {
                slot["partner_unique_id"] = request.partner_unique_id;
                slot["set_time"] = slot["cal_time"] = Exchange.Now();
                slot["total_exp"] = 0;
            }
        }

        // The seed's price of the slot (ExpTrain's buy_cost) is paid in gold.
        [Answers("c2s_gold_unlock")]
        static void GoldUnlock(Exchange e)
        {
            int pos = ((c2s_gold_unlock)e.Request).pos;
            JToken slot = Exchange.Find(Exchange.List(e.Own("s2c_get_exp_train_info"), "train_info"), "pos_id", pos);
            if (slot != null)
            {
                slot["is_unlock"] = 1;
            }
            Pay(e, (int?)e.Seed("s2c_gold_unlock")?["prices"]?[pos.ToString()] ?? 0, 0);
        }

        // The seed's price and minutes of the double time (ExpDouble's cost and time), kept as the client keeps them.
        [Answers("c2s_buy_double_time")]
        static void BuyDoubleTime(Exchange e)
        {
            JToken price = e.Seed("s2c_buy_double_time")?["prices"]?[((c2s_buy_double_time)e.Request).type_id.ToString()];
            if (price == null)
            {
                return;
            }
            JObject info = e.Own("s2c_get_exp_train_info");
            int until = (int?)info["double_time"] ?? 0;
            info["double_time"] = (until == 0 ? Exchange.Now() : until) + (int)price["minutes"] * 60;
            Pay(e, (int)price["cost"], 0);
        }

        // Today's next buy at the seed's price (EnergyBuy's row of that count): the energy rises, the gold drops, the count goes on.
        [Answers("c2s_buy_energy")]
        static void BuyEnergy(Exchange e)
        {
            JObject count = e.Own("s2c_get_buy_energy_count");
            int bought = (int?)count["buy_count"] ?? 0;
            JArray prices = (JArray)e.Seed("s2c_buy_energy")?["prices"];
            if (prices == null || bought >= prices.Count)
            {
                ((s2c_buy_energy)e.Reply).code = e_code.e_energy_max_buy_count;
                return;
            }
            count["buy_count"] = bought + 1;
            Pay(e, (int)prices[bought]["cost"], (int)prices[bought]["energy"]);
        }

        // The pick of the day is kept, with today's line in the history; nothing is left to choose, so the red tip goes.
        [Answers("c2s_choose_get_choose")]
        static void Choose(Exchange e)
        {
            JObject info = e.Own("s2c_get_choose_get_info");
            info["choose"] = ((c2s_choose_get_choose)e.Request).choose;
            DateTime today = DateTime.UtcNow.Date;
            JArray history = Exchange.List(e.Own("s2c_get_choose_get_history"), "history");
            foreach (JToken line in history.Where(h => (int)h["year"] == today.Year && (int)h["month"] == today.Month && (int)h["day"] == today.Day).ToList())
            {
                line.Remove();
            }
            history.Add(new JObject { ["year"] = today.Year, ["month"] = today.Month, ["day"] = today.Day, ["day_th"] = info["day"], ["choose"] = info["choose"] });
            RedTip(e, RedPointEnum.e_choose_give, 0);
        }

        // Today's pick ends at the server's next midnight.
        [Answers("c2s_get_choose_get_info")]
        static void ChooseInfo(Exchange e)
        {
            ((s2c_get_choose_get_info)e.Reply).t_end_time = (int)new DateTimeOffset(DateTime.UtcNow.Date.AddDays(1)).ToUnixTimeSeconds();
        }

        private static void Pay(Exchange e, int gold, int energy)
        {
            if (gold != 0)
            {
                e.Attr(attr_key.gold, -gold);
            }
            if (energy != 0)
            {
                e.Attr(attr_key.energy, energy);
            }
        }

        private static void RedTip(Exchange e, RedPointEnum key, int num)
        {
            JArray tips = Exchange.List(e.Own("s2c_red_tip"), "red_tip_list");
            JToken tip = Exchange.Find(tips, "key", (int)key);
            if (tip != null && (int)tip["num"] == num)
            {
                return;
            }
            Remove(tips, "key", (int)key);
            tips.Add(new JObject { ["key"] = (int)key, ["num"] = num });
            e.Push(new s2c_update_red_tip { update_red_tip = new p_red_tip { key = (int)key, num = num } });
        }

        private static void Remove(JArray list, string key, long value)
        {
            foreach (JToken t in list.Where(t => t[key] != null && (long)t[key] == value).ToList())
            {
                t.Remove();
            }
        }
    }
}

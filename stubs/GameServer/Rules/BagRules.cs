// Stand-in for the game server: what selling, using and buying goods and drawing cards change on the account's own lists, and the pushes that tell the client.
using System.Collections.Generic;
using System.Linq;
using NetProtocal;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class BagRules
    {
        // The sold stack falls by the count sold, or goes.
        [Answers("c2s_goods_sell")]
        static void Sell(Exchange e)
        {
            c2s_goods_sell request = (c2s_goods_sell)e.Request;
            TakeGoods(e, request.id, request.num);
        }

        // The used stack falls, and what the seed says a use gives (s2c_reward_info) comes for each one used.
        [Answers("c2s_goods_use")]
        static void Use(Exchange e)
        {
            c2s_goods_use request = (c2s_goods_use)e.Request;
            TakeGoods(e, request.id, request.num);
            JObject reward = (JObject)e.Seed("s2c_reward_info").DeepClone();
            foreach (JObject item in reward["rewards"])
            {
                item["num"] = (int)item["num"] * request.num;
            }
            e.Give(reward);
        }

        // The seeded product's price times the count is paid in its currency (refused with the client's code when the
        // account has less), its new value pushed before the reply, which the skin shop's refresh shows; its contents
        // times the count come, a limited product counts what was bought, and the reward pop-up shows what came.
        [Answers("c2s_buy_product")]
        static void Buy(Exchange e)
        {
            c2s_buy_product request = (c2s_buy_product)e.Request;
            JObject product = e.Own("s2c_get_products")["products"].Children<JObject>().FirstOrDefault(p => (int)p["product_id"] == request.product_id);
            if (product == null)
            {
                ((s2c_buy_product)e.Reply).code = e_code.e_config_error;
                return;
            }
            attr_key key = (string)product["cost"]["cost_type"] == "gold1" ? attr_key.gold : attr_key.lingshi;
            int price = (int)product["cost"]["price"] * request.num;
            if ((int)(e.Own("s2c_get_player_info")[key.ToString()] ?? 0) < price)
            {
                ((s2c_buy_product)e.Reply).code = key == attr_key.gold ? e_code.e_gold_not_enough : e_code.e_lingshi_not_enough;
                return;
            }
            e.Attr(key, -price, true);
            if (product["num_limit"] != null)
            {
                product["num_limit"]["bought_num"] = (int)(product["num_limit"]["bought_num"] ?? 0) + request.num;
            }
            JArray rewards = new JArray();
            foreach (JObject detail in product["detail"])
            {
                string type = (string)detail["type"];
                int num = (int)detail["num"] * request.num;
                if (type == "partner_skin" || type == "major_skin")
                {
                    AddSkin(e, type, (int)detail["id"]);
                    continue;
                }
                rewards.Add(new JObject { { "reward_type", type + "1" }, { "id", detail["id"] }, { "num", num } });
            }
            e.Give(new JObject { { "reward_id", 0 }, { "rewards", rewards } });
        }

        // The first one or ten partners of the seeded draw (s2c_draw's ids, their records in s2c_update_partner_notice) join
        // the account with ids of their own, the pool's tickets are spent, and the seeded broadcast names the player.
        [Answers("c2s_draw")]
        static void Draw(Exchange e)
        {
            c2s_draw request = (c2s_draw)e.Request;
            int count = (int)request.type;
            List<long> ids = ((s2c_draw)e.Reply).partner_unique_id_list;
            List<long> seeded = ids.Take(count).ToList();
            ids.Clear();
            JArray owned = Exchange.List(e.Own("s2c_get_partner_list"), "partner_list");
            long next = owned.Count == 0 ? 1 : owned.Max(p => (long)p["id"]) + 1;
            JArray drawn = new JArray();
            foreach (long id in seeded)
            {
                JObject partner = (JObject)e.Seed("s2c_update_partner_notice")["partner_list"].First(p => (long)p["id"] == id).DeepClone();
                partner["id"] = next++;
                owned.Add(partner);
                drawn.Add(partner.DeepClone());
                ids.Add((long)partner["id"]);
            }
            e.Push(Exchange.Make<s2c_update_partner_notice>(new JObject { { "partner_list", drawn } }));
            e.Attr(request.pool_id == 1 ? attr_key.spell : attr_key.super_spell, -count);
            s2c_broadcast broadcast = Exchange.Make<s2c_broadcast>(e.Seed("s2c_broadcast"));
            broadcast.param.Insert(0, new broadcast_param { type = e_broadcast_param_type.normal, str = e.Account.Nickname });
            e.Push(broadcast);
        }

        private static void TakeGoods(Exchange e, int id, int num)
        {
            JArray goods = Exchange.List(e.Own("s2c_goods_list"), "goods_list");
            JObject stack = goods.Children<JObject>().FirstOrDefault(g => (int)g["id"] == id);
            if (stack == null)
            {
                return;
            }
            stack["num"] = (int)stack["num"] - num;
            if ((int)stack["num"] > 0)
            {
                e.Push(Exchange.Make<s2c_update_goods_list>(new JObject { { "update_list", new JArray(stack.DeepClone()) } }));
                return;
            }
            stack.Remove();
            e.Push(Exchange.Make<s2c_delete_goods>(new JObject { { "del_id_list", new JArray(id) } }));
        }

        // A bought skin is the account's before the reply, so the skin shop's refresh shows it owned.
        private static void AddSkin(Exchange e, string type, int skinId)
        {
            Exchange.List(e.Own("s2c_get_player_info"), type + "_list").Add(skinId);
            if (type == "partner_skin")
            {
                e.Notice(new s2c_partner_add_skin { skin_id = skinId });
            }
            else
            {
                e.Notice(new s2c_major_add_skin { skin_id = skinId });
            }
        }
    }
}

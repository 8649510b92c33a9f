// Stand-in for the game server: the role and partner requests state their change on the account's own lists, before the reply that shows it.
using System.Collections.Generic;
using System.Linq;
using NetProtocal;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    static class RoleRules
    {
        [Answers("c2s_major_switch")]
        static void MajorSwitch(Exchange e)
        {
            int major = ((c2s_major_switch)e.Request).major_id;
            e.Own("s2c_get_player_info")["major_id"] = major;
            e.Notice(PlayerAttr(attr_key.major_id, major));
        }

        [Answers("c2s_major_skill_switch")]
        static void MajorSkillSwitch(Exchange e)
        {
            c2s_major_skill_switch request = (c2s_major_skill_switch)e.Request;
            JObject major = Exchange.Find(e.Own("s2c_get_major_list")["major_list"], "major_id", request.major_id);
            if (major == null)
            {
                return;
            }
            JArray skills = major["skills"] as JArray ?? new JArray();
            foreach (JToken slot in skills.Where(s => (int)s["pos"] == request.pos).ToList())
            {
                slot.Remove();
            }
            skills.Add(new JObject { ["pos"] = request.pos, ["skill_id"] = request.skill_id });
            major["skills"] = skills;
            e.Notice(new s2c_add_major { major_info = Exchange.Make<p_major>(major) });
        }

        [Answers("c2s_major_switch_skin")]
        static void MajorSwitchSkin(Exchange e)
        {
            int skin = ((c2s_major_switch_skin)e.Request).skin_id;
            int majorId = (int?)e.Own("s2c_get_player_info")["major_id"] ?? 0;
            JObject major = Exchange.Find(e.Own("s2c_get_major_list")["major_list"], "major_id", majorId);
            if (major == null)
            {
                return;
            }
            major["skin_id"] = skin;
            e.Push(new s2c_major_equip_skin { major_id = majorId, skin_id = skin });
        }

        [Answers("c2s_pet_switch")]
        static void PetSwitch(Exchange e)
        {
            long pet = ((c2s_pet_switch)e.Request).id;
            e.Own("s2c_get_player_info")["pet_unique_id"] = pet;
            e.Notice(PlayerAttr(attr_key.pet_unique_id, pet));
        }

        // The items fed are used up; the pet's exp after levelling is the seeded one of that pet.
        [Answers("c2s_pet_up_lv")]
        static void PetUpLv(Exchange e)
        {
            c2s_pet_up_lv request = (c2s_pet_up_lv)e.Request;
            DeleteGoods(e, request.cost_id_list);
            JObject pet = Exchange.Find(e.Own("s2c_get_pet_list")["pet_list"], "id", request.id);
            JObject after = e.Seed("s2c_update_pet_lv_exp") as JObject;
            if (pet == null || after == null || (long)after["id"] != request.id)
            {
                return;
            }
            pet["exp"] = after["exp"];
            e.Notice(new s2c_update_pet_lv_exp { id = request.id, exp = (int)after["exp"] });
        }

        [Answers("c2s_trump_equip")]
        static void TrumpEquip(Exchange e)
        {
            c2s_trump_equip request = (c2s_trump_equip)e.Request;
            ChangeGoods(e, request.id, new JObject { ["partner_unique_id"] = request.partner_unique_id });
        }

        [Answers("c2s_trump_unequip")]
        static void TrumpUnequip(Exchange e)
        {
            ChangeGoods(e, ((c2s_trump_unequip)e.Request).id, new JObject { ["partner_unique_id"] = 0 });
        }

        // The items fed are used up; the item's exp and level after levelling are its seeded ones.
        [Answers("c2s_trump_up_lv")]
        static void TrumpUpLv(Exchange e)
        {
            c2s_trump_up_lv request = (c2s_trump_up_lv)e.Request;
            DeleteGoods(e, request.cost_id_list);
            JObject item = Exchange.Find(e.Own("s2c_goods_list")["goods_list"], "id", request.id);
            JObject after = Exchange.Find(e.Seed("s2c_update_goods_list")?["update_list"], "id", request.id);
            if (item == null || after == null)
            {
                return;
            }
            s2c_trump_up_lv reply = (s2c_trump_up_lv)e.Reply;
            reply.old_lv = (int?)item["lv"] ?? 1;
            ChangeGoods(e, request.id, after);
            reply.new_lv = (int?)item["lv"] ?? 1;
        }

        [Answers("c2s_partner_lock")]
        static void PartnerLock(Exchange e)
        {
            c2s_partner_lock request = (c2s_partner_lock)e.Request;
            ChangePartner(e, request.id, e_partner_attr.@lock, "lock", request.op);
        }

        [Answers("c2s_partner_switch_skin")]
        static void PartnerSwitchSkin(Exchange e)
        {
            c2s_partner_switch_skin request = (c2s_partner_switch_skin)e.Request;
            ChangePartner(e, request.id, e_partner_attr.skin, "skin", request.skin_id);
        }

        // The partners fed are used up; the partner's exp after levelling is its seeded one.
        [Answers("c2s_partner_up_lv")]
        static void PartnerUpLv(Exchange e)
        {
            c2s_partner_up_lv request = (c2s_partner_up_lv)e.Request;
            DeletePartners(e, request.cost_id_list);
            JObject after = Exchange.Find(e.Seed("s2c_update_partner_notice")?["partner_list"], "id", request.id);
            UpdatePartner(e, request.id, after);
        }

        [Answers("c2s_partner_up_star")]
        static void PartnerUpStar(Exchange e)
        {
            c2s_partner_up_star request = (c2s_partner_up_star)e.Request;
            DeletePartners(e, request.cost_id_list);
            JObject partner = Exchange.Find(e.Own("s2c_get_partner_list")["partner_list"], "id", request.id);
            UpdatePartner(e, request.id, partner == null ? null : new JObject { ["star"] = (int)partner["star"] + 1 });
        }

        [Answers("c2s_partner_wake")]
        static void PartnerWake(Exchange e)
        {
            UpdatePartner(e, ((c2s_partner_wake)e.Request).id, new JObject { ["wake"] = 1 });
        }

        // The partners and one recipe item are used up; the partner made is the seeded one the reply names.
        [Answers("c2s_compose_partner")]
        static void ComposePartner(Exchange e)
        {
            c2s_compose_partner request = (c2s_compose_partner)e.Request;
            DeletePartners(e, request.partner_unique_id_list);
            JObject recipe = e.Own("s2c_goods_list")["goods_list"].OfType<JObject>().FirstOrDefault(g => (int)g["goods_id"] == request.goods_id);
            if (recipe != null)
            {
                int left = ((int?)recipe["num"] ?? 1) - 1;
                if (left > 0)
                {
                    ChangeGoods(e, (int)recipe["id"], new JObject { ["num"] = left });
                }
                else
                {
                    DeleteGoods(e, new List<int> { (int)recipe["id"] });
                }
            }
            long made = ((s2c_compose_partner)e.Reply).reward_partner_unique_id;
            JObject partner = Exchange.Find(e.Seed("s2c_update_partner_notice")?["partner_list"], "id", made);
            if (partner != null)
            {
                ((JArray)e.Own("s2c_get_partner_list")["partner_list"]).Add(partner.DeepClone());
                e.Notice(new s2c_update_partner_notice { partner_list = { Exchange.Make<p_partner>(partner) } });
            }
        }

        private static s2c_refresh_player_attr PlayerAttr(attr_key key, long value)
        {
            return new s2c_refresh_player_attr { attrs = { new p_player_attr { attr_key = key, attr_value = value.ToString() } } };
        }

        private static void ChangePartner(Exchange e, long id, e_partner_attr attr, string field, int value)
        {
            JObject partner = Exchange.Find(e.Own("s2c_get_partner_list")["partner_list"], "id", id);
            if (partner == null)
            {
                return;
            }
            partner[field] = value;
            e.Notice(new s2c_partner_change_notice { id = id, attrs = { new p_partner_attr { attr_type = attr, attr_value = value } } });
        }

        // Merges the fields into the account's partner and states the whole partner.
        private static void UpdatePartner(Exchange e, long id, JObject fields)
        {
            JObject partner = Exchange.Find(e.Own("s2c_get_partner_list")["partner_list"], "id", id);
            if (partner == null || fields == null)
            {
                return;
            }
            partner.Merge(fields);
            e.Notice(new s2c_update_partner_notice { partner_list = { Exchange.Make<p_partner>(partner) } });
        }

        private static void DeletePartners(Exchange e, List<long> ids)
        {
            JArray partners = (JArray)e.Own("s2c_get_partner_list")["partner_list"];
            foreach (JToken partner in partners.Where(p => ids.Contains((long)p["id"])).ToList())
            {
                partner.Remove();
            }
            s2c_partner_del_ids gone = new s2c_partner_del_ids();
            gone.ids.AddRange(ids);
            e.Notice(gone);
        }

        // Merges the fields into the account's item and states the whole item.
        private static void ChangeGoods(Exchange e, int id, JObject fields)
        {
            JObject item = Exchange.Find(e.Own("s2c_goods_list")["goods_list"], "id", id);
            if (item == null)
            {
                return;
            }
            item.Merge(fields);
            e.Notice(new s2c_update_goods_list { update_list = { Exchange.Make<p_goods_info>(item) } });
        }

        private static void DeleteGoods(Exchange e, List<int> ids)
        {
            JArray goods = (JArray)e.Own("s2c_goods_list")["goods_list"];
            foreach (JToken item in goods.Where(g => ids.Contains((int)g["id"])).ToList())
            {
                item.Remove();
            }
            s2c_delete_goods gone = new s2c_delete_goods();
            gone.del_id_list.AddRange(ids);
            e.Notice(gone);
        }
    }
}

// Stand-in for the game server: what reading and taking mail, the friend lists, donating and signing change on the account's own lists, and the pushes that tell the client.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using NetProtocal;

namespace GameServer
{
    static class MailRules
    {
        [Answers("c2s_read_mail")]
        static void ReadMail(Exchange e)
        {
            JToken mails = e.Own("s2c_mail_list")["mails"];
            foreach (long id in ((c2s_read_mail)e.Request).mail_id)
            {
                JObject mail = Exchange.Find(mails, "mail_id", id);
                if (mail != null)
                {
                    mail["read_state"] = 1;
                }
            }
        }

        // A mail not in the list, or one whose rewards were taken, fails; the others are marked taken and read, and
        // their attachments credited (the client shows the pop-up from the reply).
        [Answers("c2s_get_mail_rewards")]
        static void TakeMailRewards(Exchange e)
        {
            JToken mails = e.Own("s2c_mail_list")["mails"];
            foreach (long id in ((c2s_get_mail_rewards)e.Request).mail_ids)
            {
                JObject mail = Exchange.Find(mails, "mail_id", id);
                if (mail == null || ((int?)mail["reward_state"] ?? 1) != 0)
                {
                    ((s2c_get_mail_rewards)e.Reply).failed_mail_ids.Add(id);
                    continue;
                }
                mail["reward_state"] = 1;
                mail["read_state"] = 1;
                if (mail["rewards"] != null)
                {
                    e.Give(mail, false);
                }
            }
        }

        // Once the account has asked for its mail, the seeded new mail arrives and the seeded old one is deleted, once.
        [Answers("c2s_heart_check")]
        static void MailArrives(Exchange e)
        {
            JArray mails = e.Account.Saved.ContainsKey("c2s_mail_list") ? (JArray)e.Own("s2c_mail_list")["mails"] : null;
            JToken arrived = e.Seed("s2c_update_mail_list");
            if (mails == null || arrived == null || arrived["mails"].Children<JObject>().Any(m => Exchange.Find(mails, "mail_id", (long)m["mail_id"]) != null))
            {
                return;
            }
            JToken deleted = e.Seed("s2c_deleted_mail");
            if (deleted != null)
            {
                JObject mail = Exchange.Find(mails, "mail_id", (long)deleted["mail_id"]);
                if (mail != null)
                {
                    mail.Remove();
                    e.Push(Exchange.Make<s2c_deleted_mail>(deleted));
                }
            }
            foreach (JObject mail in arrived["mails"].Children<JObject>())
            {
                mails.Add(mail.DeepClone());
            }
            e.Push(Exchange.Make<s2c_update_mail_list>(arrived));
        }

        // Known: the seeded players and those on the account's lists; one already a friend is refused as such.
        [Answers("c2s_check_nickname_exists")]
        static void CheckNickname(Exchange e)
        {
            string nickname = ((c2s_check_nickname_exists)e.Request).nickname;
            IEnumerable<JToken> friends = e.Own("s2c_get_friend_list")["friend_list"] ?? new JArray();
            IEnumerable<JToken> known = friends.Concat(e.Own("s2c_get_friend_apply_list")["apply_list"] ?? new JArray()).Concat(e.Seed("players") ?? new JArray());
            s2c_check_nickname_exists reply = (s2c_check_nickname_exists)e.Reply;
            if (friends.Any(f => (string)f["nickname"] == nickname))
            {
                reply.code = e_code.e_is_my_friend;
            }
            else if (!known.Any(f => (string)f["nickname"] == nickname))
            {
                reply.code = e_code.e_nickname_not_exists;
            }
        }

        // The agreed players leave the apply list for the friend list, and the client is told who was added.
        [Answers("c2s_friend_apply_agree_reply")]
        static void AgreeApply(Exchange e)
        {
            JToken applies = e.Own("s2c_get_friend_apply_list")["apply_list"];
            JObject own = e.Own("s2c_get_friend_list");
            s2c_add_friend added = new s2c_add_friend();
            foreach (long id in ((c2s_friend_apply_agree_reply)e.Request).apply_id_list)
            {
                ((s2c_friend_apply_agree_reply)e.Reply).reply_list.Add(new p_friend_apply_reply { apply_id = id, apply_code = e_apply_code.reply_success });
                JObject apply = Exchange.Find(applies, "friend_id", id);
                if (apply == null)
                {
                    continue;
                }
                apply.Remove();
                apply["donate_state"] = "default_donate";
                if (own["friend_list"] == null)
                {
                    own["friend_list"] = new JArray();
                }
                ((JArray)own["friend_list"]).Add(apply);
                added.add_friend_list.Add(Exchange.Make<p_friend>(apply));
            }
            if (added.add_friend_list.Count > 0)
            {
                e.Push(added);
            }
        }

        [Answers("c2s_friend_apply_reject_reply")]
        static void RejectApply(Exchange e)
        {
            JToken applies = e.Own("s2c_get_friend_apply_list")["apply_list"];
            foreach (long id in ((c2s_friend_apply_reject_reply)e.Request).apply_id_list)
            {
                JObject apply = Exchange.Find(applies, "friend_id", id);
                if (apply != null)
                {
                    apply.Remove();
                }
            }
        }

        [Answers("c2s_friend_del")]
        static void DeleteFriend(Exchange e)
        {
            JObject friend = Exchange.Find(e.Own("s2c_get_friend_list")["friend_list"], "friend_id", ((c2s_friend_del)e.Request).friend_id);
            if (friend != null)
            {
                friend.Remove();
            }
        }

        // Sending (default → have_donate) or collecting (can → all_donate) takes one of the times left; collecting counts one received.
        [Answers("c2s_friend_donate")]
        static void Donate(Exchange e)
        {
            long id = ((c2s_friend_donate)e.Request).friend_id;
            JObject own = e.Own("s2c_get_friend_list");
            JObject friend = Exchange.Find(own["friend_list"], "friend_id", id);
            if (friend == null)
            {
                return;
            }
            bool collect = (string)friend["donate_state"] == "can_donate";
            friend["donate_state"] = collect ? "all_donate" : "have_donate";
            own["left_donate_times"] = (int)own["left_donate_times"] - 1;
            if (collect)
            {
                own["receive_donate"] = (int)own["receive_donate"] + 1;
            }
            e.Push(new s2c_refresh_donate_state { friend_id = id, donate_state = collect ? e_donate_state.all_donate : e_donate_state.have_donate });
            e.Push(Exchange.Make<s2c_refresh_donate_info>(new JObject { ["left_donate_times"] = own["left_donate_times"], ["receive_donate"] = own["receive_donate"] }));
        }

        // Today's reward (the seeded day's) is credited and shown, and the day is marked; a day already signed is refused.
        [Answers("c2s_sign")]
        static void Sign(Exchange e)
        {
            JObject own = e.Own("s2c_get_sign_info");
            if ((int?)own["is_sign"] == 1)
            {
                ((s2c_sign)e.Reply).code = e_code.e_sign_signed;
                return;
            }
            int day = (int?)own["day"] ?? 1;
            own["is_sign"] = 1;
            own["day"] = day + 1;
            e.Give(new JObject { ["rewards"] = own["reward_list"][day - 1]["reward"] });
        }
    }
}

// Stand-in for the game server: one request as its rules see it (the account, the request, its reply), and what they push.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    // Marks a static method (Exchange) that runs after the reply of the named request is made.
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class AnswersAttribute : Attribute
    {
        public readonly string Request;

        public AnswersAttribute(string request)
        {
            Request = request;
        }
    }

    public sealed class Exchange
    {
        private readonly List<KeyValuePair<ushort, object>> m_Replies;
        private readonly JObject m_Seed;
        private readonly Session m_Session;

        public Account Account { get; private set; }
        public object Request { get; private set; }
        // Null where the request has no reply of its own.
        public object Reply { get; private set; }

        public Exchange(Account account, object request, object reply, List<KeyValuePair<ushort, object>> replies, JObject seed, Session session = null)
        {
            m_Session = session;
            Account = account;
            Request = request;
            Reply = reply;
            m_Replies = replies;
            m_Seed = seed;
        }

        // Sends a message after the reply, by its class name's serviceNo.
        public void Push(object message)
        {
            NetProtocal.serviceNo no = (NetProtocal.serviceNo)Enum.Parse(typeof(NetProtocal.serviceNo), message.GetType().Name);
            m_Replies.Add(new KeyValuePair<ushort, object>((ushort)no, message));
        }

        // Sends a message before the reply: the change that the client's handler of the reply shows.
        public void Notice(object message)
        {
            NetProtocal.serviceNo no = (NetProtocal.serviceNo)Enum.Parse(typeof(NetProtocal.serviceNo), message.GetType().Name);
            int at = m_Replies.FindIndex(r => r.Value == Reply);
            m_Replies.Insert(at < 0 ? m_Replies.Count : at, new KeyValuePair<ushort, object>((ushort)no, message));
        }

        // Runs then after the given milliseconds, as a server's timer does, under the account's lock: what it pushes
        // is sent at once, and it may wait again.
        public void Later(int milliseconds, Action<Exchange> then)
        {
            Task.Delay(milliseconds).ContinueWith(t =>
            {
                List<KeyValuePair<ushort, object>> replies = new List<KeyValuePair<ushort, object>>();
                try
                {
                    lock (Account)
                    {
                        then(new Exchange(Account, Request, null, replies, m_Seed, m_Session));
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[game server] later: " + e);
                }
                foreach (KeyValuePair<ushort, object> message in replies)
                {
                    m_Session.Push(message.Value);
                }
            });
        }

        // The account's own copy of a seeded reply: what a change is made on, and what that reply answers from then on.
        public JObject Own(string replyName)
        {
            JObject own;
            if (!Account.Own.TryGetValue(replyName, out own))
            {
                JObject seeded = m_Seed[replyName] as JObject;
                own = seeded == null ? new JObject() : (JObject)seeded.DeepClone();
                Account.Own[replyName] = own;
            }
            return own;
        }

        // Credits each reward (currency or goods) to the account, pushes the changes, then the reward pop-up
        // (none where the client shows its own from the reply).
        public void Give(JObject reward, bool popUp = true)
        {
            JArray goods = List(Own("s2c_goods_list"), "goods_list");
            foreach (JObject item in reward["rewards"])
            {
                int num = (int)item["num"];
                switch ((string)item["reward_type"])
                {
                    case "gold1":
                        Attr(NetProtocal.attr_key.gold, num);
                        break;
                    case "lingshi1":
                        Attr(NetProtocal.attr_key.lingshi, num);
                        break;
                    case "exp1":
                        Attr(NetProtocal.attr_key.exp, num);
                        break;
                    case "goods1":
                        int goodsId = (int)item["id"];
                        JObject stack = goods.Children<JObject>().FirstOrDefault(g => (int)g["goods_id"] == goodsId);
                        if (stack == null)
                        {
                            stack = new JObject { { "id", goods.Count == 0 ? 1 : goods.Max(g => (int)g["id"]) + 1 }, { "goods_id", goodsId }, { "num", 0 } };
                            goods.Add(stack);
                        }
                        stack["num"] = (int)stack["num"] + num;
                        Push(Make<NetProtocal.s2c_update_goods_list>(new JObject { { "update_list", new JArray(stack.DeepClone()) } }));
                        break;
                }
            }
            if (popUp)
            {
                Push(Make<NetProtocal.s2c_reward_info>(reward));
            }
        }

        // Changes a currency of the player by delta and pushes its new value (before the reply where the reply's handler shows it).
        public void Attr(NetProtocal.attr_key key, int delta, bool beforeReply = false)
        {
            JObject player = Own("s2c_get_player_info");
            int value = (int)(player[key.ToString()] ?? 0) + delta;
            player[key.ToString()] = value;
            NetProtocal.s2c_refresh_player_attr message = Make<NetProtocal.s2c_refresh_player_attr>(new JObject { { "attrs", new JArray(new JObject { { "attr_key", key.ToString() }, { "attr_value", value.ToString() } }) } });
            if (beforeReply)
            {
                Notice(message);
            }
            else
            {
                Push(message);
            }
        }

        // Adds exp to a partner of the account's list and pushes its new exp.
        public void PartnerExp(JToken partner, int num)
        {
            partner["exp"] = (int)partner["exp"] + num;
            NetProtocal.s2c_partner_change_notice notice = new NetProtocal.s2c_partner_change_notice { id = (long)partner["id"] };
            notice.attrs.Add(new NetProtocal.p_partner_attr { attr_type = NetProtocal.e_partner_attr.exp, attr_value = (int)partner["exp"] });
            Push(notice);
        }

        public JToken Seed(string name)
        {
            return m_Seed[name];
        }

        // The entry of a list whose field key holds value; null when there is no such list or entry.
        public static JObject Find(JToken list, string key, long value)
        {
            return list == null ? null : list.Children<JObject>().FirstOrDefault(o => (long?)o[key] == value);
        }

        // The list under name in owner, made empty there if it has none.
        public static JArray List(JObject owner, string name)
        {
            if (!(owner[name] is JArray))
            {
                owner[name] = new JArray();
            }
            return (JArray)owner[name];
        }

        // The server's time, in seconds since 1970.
        public static int Now()
        {
            return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        // A message made from JSON, as the seed's entries are.
        public static T Make<T>(JToken values) where T : new()
        {
            T message = new T();
            if (values != null)
            {
                JsonConvert.PopulateObject(values.ToString(), message);
            }
            return message;
        }
    }
}

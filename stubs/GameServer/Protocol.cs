// Stand-in for the game server: answers each c2s request of the game protocol with its s2c reply; no game rules.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// Turns each request into replies by convention: the c2s_ name of the serviceNo picks an s2c_
    /// reply type. That reply is filled from the account's own copy or the merged seed files, then
    /// from saved requests sharing its topic or listed for it in Feeds, then from the request's
    /// same-named properties, with a few requests patched by name. The reply is added before the
    /// [Answers] rules run, so their pushes follow it and their notices precede it. Requests in
    /// Later or without a reply type get only what their rules send. With an account, each request
    /// body but login's is then saved on it.
    /// </summary>
    public sealed class Protocol
    {
        private static readonly Assembly Messages = typeof(NetProtocal.serviceNo).Assembly;
        // Requests whose kept fields also answer a request of another name (what the client saved comes back at login).
        private static readonly Dictionary<string, string[]> Feeds = new Dictionary<string, string[]>
        {
            { "c2s_download_guide_info", new[] { "c2s_update_system_active", "c2s_update_guides" } },
            { "c2s_get_arena_info", new[] { "c2s_arena_camp" } },
        };
        // Requests whose reply their rule sends once it has it (a dungeon challenge's, at its battle's end).
        private static readonly HashSet<string> Later = new HashSet<string> { "c2s_challenge" };
        private readonly Accounts m_Accounts;
        private readonly string m_Ip;
        private readonly int m_Port;
        private readonly JObject m_Seed;

        public Protocol(Accounts accounts, string ip, int port)
        {
            m_Accounts = accounts;
            m_Ip = ip;
            m_Port = port;
            string folder = Path.GetDirectoryName(typeof(Protocol).Assembly.Location);
            string seed = Path.Combine(folder, "seed.json");
            m_Seed = File.Exists(seed) ? JObject.Parse(File.ReadAllText(seed)) : new JObject();
            // The seed of each feature, beside the start's.
            if (Directory.Exists(Path.Combine(folder, "seed")))
            {
                foreach (string file in Directory.GetFiles(Path.Combine(folder, "seed"), "*.json"))
                {
                    m_Seed.Merge(JObject.Parse(File.ReadAllText(file)));
                }
            }
        }

        // One request in, its replies out (serviceNo and body each).
        public List<KeyValuePair<ushort, object>> Answer(Session session, ushort serviceNo, byte[] body)
        {
            List<KeyValuePair<ushort, object>> replies = new List<KeyValuePair<ushort, object>>();
            string name = Enum.GetName(typeof(NetProtocal.serviceNo), (int)serviceNo);
            if (name == null || !name.StartsWith("c2s_"))
            {
                Console.Error.WriteLine("[game server] unknown request " + serviceNo);
                return replies;
            }
            Type requestType = Messages.GetType("NetProtocal." + name);
            object request = requestType == null ? null : Serializer.NonGeneric.Deserialize(requestType, new MemoryStream(body));
            string replyName = "s2c_" + name.Substring(4);
            Type replyType = Messages.GetType("NetProtocal." + replyName);
            NetProtocal.serviceNo replyNo;
            List<MethodInfo> rules;
            Rules.TryGetValue(name, out rules);
            if (replyType == null || Later.Contains(name) || !Enum.TryParse(replyName, out replyNo))
            {
                if (rules == null)
                {
                    Console.Error.WriteLine("[game server] no reply for " + name);
                    return replies;
                }
                replyType = null;
                replyNo = 0;
            }
            Account account = session.Account;
            object reply = replyType == null ? null : Activator.CreateInstance(replyType);
            if (reply == null)
            {
                Run(rules, new Exchange(account, request, null, replies, m_Seed, session));
                Keep(account, name, request, body);
                return replies;
            }
            JObject own;
            Fill(reply, account != null && account.Own.TryGetValue(replyName, out own) ? own : m_Seed[replyName] as JObject);
            if (account != null)
            {
                foreach (KeyValuePair<string, string> saved in account.Saved)
                {
                    if (saved.Key != name && (Topic(saved.Key) == Topic(name) || (Feeds.ContainsKey(name) && Array.IndexOf(Feeds[name], saved.Key) >= 0)))
                    {
                        Copy(Serializer.NonGeneric.Deserialize(Messages.GetType("NetProtocal." + saved.Key), new MemoryStream(Convert.FromBase64String(saved.Value))), reply);
                    }
                }
            }
            if (request != null)
            {
                Copy(request, reply);
            }
            Set(reply, "code", NetProtocal.e_code.ok);
            switch (name)
            {
                case "c2s_get_login_host":
                    Set(reply, "ip", m_Ip);
                    Set(reply, "port", m_Port);
                    Set(reply, "sign", "sign");
                    break;
                case "c2s_login":
                    account = m_Accounts.ByToken((string)Get(request, "token"));
                    session.Account = account;
                    if (account == null || !account.Registered)
                    {
                        Set(reply, "code", NetProtocal.e_code.e_user_not_found);
                    }
                    break;
                case "c2s_register":
                    account = m_Accounts.ByToken((string)Get(request, "accessToken") ?? (string)Get(request, "token")) ?? account;
                    if (account != null)
                    {
                        account.Registered = true;
                        account.Nickname = (string)Get(request, "nickname");
                    }
                    break;
                case "c2s_get_player_info":
                    Set(reply, "id", account == null ? 0 : account.Uid);
                    break;
                case "c2s_heart_check":
                    Set(reply, "long_time", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                    break;
                case "c2s_game_loaded":
                    Set(reply, "is_wait", 0);
                    break;
            }
            if (account != null && account.Nickname != null)
            {
                Set(reply, "nickname", account.Nickname);
            }
            replies.Add(new KeyValuePair<ushort, object>((ushort)replyNo, reply));
            Run(rules, new Exchange(account, request, reply, replies, m_Seed, session));
            Keep(account, name, request, body);
            return replies;
        }

        // The rules of each request: static methods marked [Answers("c2s_…")] in the files of this stand-in.
        private static readonly Dictionary<string, List<MethodInfo>> Rules = FindRules();

        private static Dictionary<string, List<MethodInfo>> FindRules()
        {
            Dictionary<string, List<MethodInfo>> rules = new Dictionary<string, List<MethodInfo>>();
            foreach (Type type in typeof(Protocol).Assembly.GetTypes())
            {
                foreach (MethodInfo method in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    foreach (AnswersAttribute answers in method.GetCustomAttributes<AnswersAttribute>())
                    {
                        if (!rules.ContainsKey(answers.Request))
                        {
                            rules[answers.Request] = new List<MethodInfo>();
                        }
                        rules[answers.Request].Add(method);
                    }
                }
            }
            return rules;
        }

        private static void Run(List<MethodInfo> rules, Exchange exchange)
        {
            if (rules == null)
            {
                return;
            }
            foreach (MethodInfo rule in rules)
            {
                rule.Invoke(null, new object[] { exchange });
            }
        }

        private void Keep(Account account, string name, object request, byte[] body)
        {
            if (account == null)
            {
                return;
            }
            if (request != null && name != "c2s_login")
            {
                account.Saved[name] = Convert.ToBase64String(body);
            }
            m_Accounts.Save();
        }

        // c2s_save_pve_task and c2s_load_pve_task share the topic pve_task: what one saves, the other reads.
        private static string Topic(string name)
        {
            string rest = name.Substring(4);
            int cut = rest.IndexOf('_');
            return cut < 0 ? rest : rest.Substring(cut + 1);
        }

        private static void Fill(object message, JObject values)
        {
            if (values != null)
            {
                JsonConvert.PopulateObject(values.ToString(), message);
            }
        }

        // Same-named properties of the same type go from one message to the other.
        private static void Copy(object from, object to)
        {
            foreach (PropertyInfo p in from.GetType().GetProperties())
            {
                PropertyInfo q = to.GetType().GetProperty(p.Name);
                if (q == null || q.PropertyType != p.PropertyType || p.GetIndexParameters().Length != 0)
                {
                    continue;
                }
                if (q.CanWrite)
                {
                    q.SetValue(to, p.GetValue(from));
                }
                else if (q.GetValue(to) is IList list && p.GetValue(from) is IList items)
                {
                    list.Clear();
                    foreach (object item in items)
                    {
                        list.Add(item);
                    }
                }
            }
        }

        private static void Set(object message, string property, object value)
        {
            PropertyInfo p = message.GetType().GetProperty(property);
            if (p != null && p.CanWrite)
            {
                p.SetValue(message, Convert.ChangeType(value, p.PropertyType.IsEnum ? typeof(object) : p.PropertyType));
            }
        }

        private static object Get(object message, string property)
        {
            PropertyInfo p = message == null ? null : message.GetType().GetProperty(property);
            return p == null ? null : p.GetValue(message);
        }
    }
}

// Stand-in for the game server: what it keeps per account (registered or not, nickname, what the client saved).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
    public sealed class Account
    {
        public string User;
        public int Uid;
        public string Token;
        public bool Registered;
        public string Nickname;
        // The last request of each kind, as its protobuf body in base64, by message name.
        public Dictionary<string, string> Saved = new Dictionary<string, string>();
        // The account's own copy of a seeded reply, by reply name, once a rule has changed it.
        public Dictionary<string, JObject> Own = new Dictionary<string, JObject>();
    }

    public sealed class Accounts
    {
        private readonly string m_File;
        private readonly Dictionary<string, Account> m_ByUser = new Dictionary<string, Account>();

        public Accounts(string file)
        {
            m_File = file;
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
            {
                foreach (Account a in JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(file)))
                {
                    m_ByUser[a.User] = a;
                }
            }
        }

        // The web login: any user name signs in and gets a token of its own.
        public Account SignIn(string user)
        {
            lock (m_ByUser)
            {
                Account account;
                if (!m_ByUser.TryGetValue(user, out account))
                {
                    account = new Account { User = user, Uid = 10000 + m_ByUser.Count + 1, Token = Guid.NewGuid().ToString("N") };
                    m_ByUser[user] = account;
                    Save();
                }
                return account;
            }
        }

        public Account ByToken(string token)
        {
            lock (m_ByUser)
            {
                foreach (Account a in m_ByUser.Values)
                {
                    if (a.Token == token)
                    {
                        return a;
                    }
                }
                return null;
            }
        }

        public void Save()
        {
            if (string.IsNullOrEmpty(m_File))
            {
                return;
            }
            lock (m_ByUser)
            {
                File.WriteAllText(m_File, JsonConvert.SerializeObject(new List<Account>(m_ByUser.Values)));
            }
        }
    }
}

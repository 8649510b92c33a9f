// Stand-in for the game server: the HTTP side (server list, web login, posted URLs) and the TCP listener.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;

namespace GameServer
{
    public sealed class Server
    {
        private HttpListener m_Http;
        private TcpListener m_Tcp;
        private readonly List<Session> m_Sessions = new List<Session>();
        private volatile bool m_Running;

        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }
        public Accounts Accounts { get; private set; }
        public Protocol Protocol { get; private set; }

        // Starts both sides on 127.0.0.1; a port of 0 takes a free one. dataFile keeps the accounts across runs.
        public static Server Start(int httpPort = 0, int tcpPort = 0, string dataFile = null)
        {
            Server server = new Server();
            server.Accounts = new Accounts(dataFile);
            server.m_Tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            server.m_Tcp.Start();
            server.TcpPort = ((IPEndPoint)server.m_Tcp.LocalEndpoint).Port;
            server.Protocol = new Protocol(server.Accounts, "127.0.0.1", server.TcpPort);
            server.HttpPort = httpPort != 0 ? httpPort : FreePort();
            server.m_Http = new HttpListener();
            server.m_Http.Prefixes.Add("http://127.0.0.1:" + server.HttpPort + "/");
            server.m_Http.Start();
            server.m_Running = true;
            new Thread(server.AcceptTcp) { IsBackground = true, Name = "game server tcp" }.Start();
            new Thread(server.AcceptHttp) { IsBackground = true, Name = "game server http" }.Start();
            return server;
        }

        public static int PortSetting(string name, int fallback)
        {
            int port;
            return int.TryParse(Environment.GetEnvironmentVariable(name), out port) ? port : fallback;
        }

        // The host map that points the addresses the client names at this server.
        public string HostMap()
        {
            return HostMapTo("127.0.0.1:" + HttpPort);
        }

        public static string HostMapTo(string to)
        {
            return "203.0.113.10:80=" + to + ",203.0.113.10:8080=" + to + ",203.0.113.11:80=" + to + ",192.168.10.112:8080=" + to;
        }

        public void Stop()
        {
            m_Running = false;
            try { m_Http.Stop(); m_Http.Close(); } catch (Exception) { }
            try { m_Tcp.Stop(); } catch (Exception) { }
            lock (m_Sessions)
            {
                foreach (Session s in m_Sessions)
                {
                    s.Close();
                }
                m_Sessions.Clear();
            }
        }

        private static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        private void AcceptTcp()
        {
            while (m_Running)
            {
                TcpClient client;
                try
                {
                    client = m_Tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(client, Protocol);
                lock (m_Sessions)
                {
                    m_Sessions.Add(session);
                }
                new Thread(session.Run) { IsBackground = true, Name = "game server session" }.Start();
            }
        }

        private void AcceptHttp()
        {
            while (m_Running)
            {
                HttpListenerContext context;
                try
                {
                    context = m_Http.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    AnswerHttp(context);
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine("[game server] http: " + e.Message);
                }
            }
        }

        private void AnswerHttp(HttpListenerContext context)
        {
            string path = context.Request.Url.AbsolutePath;
            Dictionary<string, string> form = Form(context.Request);
            object answer;
            switch (path)
            {
                case "/get_server_list.php":
                    answer = new { type = "release", list = new[] { new { id = 1, name = "s1", ip = "127.0.0.1", port = TcpPort } } };
                    break;
                case "/user/hmLogin":
                    string user = Value(form, "reUserId") ?? Value(form, "reUserName") ?? "guest";
                    Account account = Accounts.SignIn(user);
                    answer = new { success = true, content = new { userUid = account.Uid, accessToken = account.Token, sessionId = "session-" + account.Uid, time = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(), reUserUid = account.Uid } };
                    break;
                case "/user/apiRegister":
                case "/server/upCreateRole":
                case "/ResourceServer/do_upload.jsp":
                case "/api/test/log_load.php":
                    answer = new { success = true };
                    break;
                default:
                    Console.Error.WriteLine("[game server] no answer for http " + path);
                    context.Response.StatusCode = 404;
                    context.Response.Close();
                    return;
            }
            byte[] body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(answer));
            context.Response.ContentType = "application/json";
            context.Response.ContentLength64 = body.Length;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        private static string Value(Dictionary<string, string> form, string key)
        {
            string value;
            return form.TryGetValue(key, out value) && value.Length > 0 ? value : null;
        }

        // The query string and a url-encoded body, as one set of fields.
        private static Dictionary<string, string> Form(HttpListenerRequest request)
        {
            Dictionary<string, string> fields = new Dictionary<string, string>();
            string body = "";
            if (request.HasEntityBody)
            {
                using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
                {
                    body = reader.ReadToEnd();
                }
            }
            foreach (string part in (request.Url.Query.TrimStart('?') + "&" + body).Split('&'))
            {
                int eq = part.IndexOf('=');
                if (eq > 0)
                {
                    fields[WebUtility.UrlDecode(part.Substring(0, eq))] = WebUtility.UrlDecode(part.Substring(eq + 1));
                }
            }
            return fields;
        }
    }
}

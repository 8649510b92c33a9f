// Stand-in for the game server: runs it as a process of its own until standard input closes or `quit`.
using System;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Server server = Server.Start(Server.PortSetting("GAME_SERVER_HTTP_PORT", 18080), Server.PortSetting("GAME_SERVER_TCP_PORT", 18090),
                Environment.GetEnvironmentVariable("GAME_SERVER_DATA"));
            Console.WriteLine("game server stand-in: http 127.0.0.1:" + server.HttpPort + ", tcp 127.0.0.1:" + server.TcpPort);
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
            }
            server.Stop();
            return 0;
        }
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

// Runs the start program (run.dll beside the tests) as a user does from a shell: on a list of commands,
// or one command at a time (Start, Send, WaitFor, Quit). The program ends each command's output with an empty line.
public sealed class GameProcess : IDisposable
{
    private Process m_Process;
    private Task<string> m_Log;

    public string Output { get; private set; }
    public string Log { get; private set; }
    public string Screen { get; private set; }

    public static GameProcess Run(string persistent, string commands, params (string, string)[] settings)
    {
        using (GameProcess game = Start(persistent, settings))
        {
            Task<string> output = game.m_Process.StandardOutput.ReadToEndAsync();
            game.m_Process.StandardInput.Write(commands);
            game.Quit();
            game.Output = output.Result;
            return game;
        }
    }

    public static GameProcess Start(string persistent, params (string, string)[] settings)
    {
        GameProcess game = new GameProcess { m_Process = Launch("run.dll", settings, ("GAME_PERSISTENT_DATA", persistent)) };
        game.m_Log = game.m_Process.StandardError.ReadToEndAsync();
        return game;
    }

    // Signs in a new account and creates the role Hero (see below).
    public static GameProcess NewRole(string folder, params (string, string)[] settings)
    {
        return NewRole(folder, "Hero", settings);
    }

    // Signs in a new account and creates the role of that name; returns once the main menu shows the name and takes
    // clicks: while a panel loads (the first guide's, just after the main menu shows), the EventSystem is off and a
    // click is refused.
    public static GameProcess NewRole(string folder, string name, params (string, string)[] settings)
    {
        GameProcess game = GameProcess.Start(folder, settings);
        Assert.NotEqual(-1f, game.WaitFor("ui_create_role(Clone)", 15f));
        game.Send("type UIRoot/ui_create_role(Clone)/b_InputField " + name);
        game.Send("click UIRoot/ui_create_role(Clone)/b_btn_create");
        Assert.NotEqual(-1f, game.WaitFor("b_name \"" + name + "\"", 15f));
        Assert.NotEqual(-1f, game.WaitFor("ui_guide(Clone)", 10f));
        return game;
    }

    // Runs one command and returns its output.
    public string Send(string command)
    {
        m_Process.StandardInput.WriteLine(command);
        StringBuilder output = new StringBuilder();
        string line;
        while (!string.IsNullOrEmpty(line = m_Process.StandardOutput.ReadLine()))
        {
            output.AppendLine(line);
        }
        return output.ToString();
    }

    // Runs the game half a second at a time until the screen shows text; the game seconds that took, or -1 after limit.
    public float WaitFor(string text, float limit)
    {
        for (float waited = 0f; waited <= limit; waited += 0.5f)
        {
            Screen = Send("screen");
            if (Screen.Contains(text))
            {
                return waited;
            }
            Send("wait 0.5");
        }
        return -1f;
    }

    // Closes standard input (the program then quits) and keeps the engine's log.
    public void Quit()
    {
        m_Process.StandardInput.Close();
        if (!m_Process.WaitForExit(180000))
        {
            m_Process.Kill(true);
        }
        Log = m_Log.Result;
    }

    public void Dispose()
    {
        if (!m_Process.HasExited)
        {
            m_Process.Kill(true);
        }
        m_Process.Dispose();
    }

    // The game server stand-in as a process of its own, once it listens; it ends on "quit".
    public static Process StartServer(params (string, string)[] settings)
    {
        Process server = Launch("GameServer.dll", settings);
        server.StandardError.ReadToEndAsync();
        server.StandardOutput.ReadLine();
        return server;
    }

    public static void StopServer(Process server)
    {
        if (!server.HasExited)
        {
            server.StandardInput.WriteLine("quit");
            server.WaitForExit();
        }
    }

    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    public static string NewFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }

    private static Process Launch(string dll, (string, string)[] settings, params (string, string)[] more)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, dll) + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        foreach ((string name, string value) in more)
        {
            start.Environment[name] = value;
        }
        foreach ((string name, string value) in settings)
        {
            start.Environment[name] = value;
        }
        return Process.Start(start);
    }
}

using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

// Runs the start program (run.dll beside the tests) on a list of commands, as a user does from a shell.
public sealed class GameProcess
{
    public string Output { get; private set; }
    public string Log { get; private set; }

    public static GameProcess Run(string persistent, string commands, params (string, string)[] settings)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "run.dll") + "\"")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
            WorkingDirectory = AppContext.BaseDirectory,
        };
        start.Environment["GAME_PERSISTENT_DATA"] = persistent;
        foreach ((string name, string value) in settings)
        {
            start.Environment[name] = value;
        }
        using (Process p = Process.Start(start))
        {
            Task<string> output = p.StandardOutput.ReadToEndAsync();
            Task<string> log = p.StandardError.ReadToEndAsync();
            p.StandardInput.Write(commands);
            p.StandardInput.Close();
            if (!p.WaitForExit(180000))
            {
                p.Kill(true);
            }
            return new GameProcess { Output = output.Result, Log = log.Result };
        }
    }

    public static string NewFolder()
    {
        string path = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(path);
        return path;
    }
}

// The start program: sets the settings, starts the stand-ins, builds the first scene and runs the player loop, one command a line.
// An empty line on standard output marks the end of each command's output.
using System;
using System.IO;
using UnityEngine.StandIn;

public static class Program
{
    public static int Main(string[] args)
    {
        Startup.Prepare();
        Startup.BuildScene();
        Player.Frame();

        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        string line;
        while (!Player.QuitRequested && (line = input.ReadLine()) != null)
        {
            if (!Commands.Execute(line, Console.Out))
            {
                break;
            }
            Console.Out.WriteLine();
        }
        Startup.Stop();
        return 0;
    }
}

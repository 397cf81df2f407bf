using System;
using System.Diagnostics;
using System.Linq;

/// <summary>
/// The GM panel's computer players: each change of its computer count (GameDebugger.ComputerCount)
/// starts that many more instances of this game on this computer, each a player of its own with its
/// own log (game_log&lt;pid&gt;.txt), started as this one was.
/// </summary>
public static class ClientAddPlayer
{
    public static void Excute()
    {
        // The first argument is this program's own file: the dotnet host takes it, a program started
        // by itself does not.
        string[] args = Environment.GetCommandLineArgs();
        bool hosted = System.IO.Path.GetFileNameWithoutExtension(Environment.ProcessPath) == "dotnet";
        for (int i = 0; i < GameDebugger.ComputerCount; i++)
        {
            var start = new ProcessStartInfo(Environment.ProcessPath) { UseShellExecute = false, RedirectStandardInput = true };
            foreach (string arg in args.Skip(hosted ? 0 : 1))
            {
                start.ArgumentList.Add(arg);
            }
            Process.Start(start);
        }
    }
}

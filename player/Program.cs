using System;
using System.Collections.Concurrent;
using System.Text;
using System.Threading;
using UnityEngine;

/// <summary>
/// The start: does the host's part (Unity's) for the game's scripts. Builds the scene, runs the
/// frames and, between them, the commands typed one a line: click PATH, type PATH TEXT,
/// show [PATH], wait SECONDS, quit. PATH is the object path from a scene root.
/// </summary>
public static class Program
{
    public static int Main(string[] args)
    {
        Console.OutputEncoding = Encoding.UTF8;
        GameWWWManager.serverHost = Environment.GetEnvironmentVariable("GAME_SERVER_HOST") ?? "localhost";
        GameScene.Register();
        EngineHost.LoadScene("Game");

        BlockingCollection<string> lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        while (!lines.IsCompleted)
        {
            EngineHost.RunFrame();
            if (lines.TryTake(out string command, 10) && !Run(command.Trim())) break;
        }
        return 0;
    }

    static bool Run(string command)
    {
        string[] parts = command.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
        string arg = parts.Length > 1 ? parts[1] : "";
        Console.WriteLine("> " + command);
        try
        {
            switch (parts[0])
            {
                case "quit": return false;
                case "wait": EngineHost.RunFor(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                case "click": GameScene.Click(arg); break;
                case "type":
                    // PATH may hold spaces ("UI Root"): it ends at the first space after which an input stands;
                    // PATH alone empties the input.
                    int space = arg.IndexOf(' ');
                    while (space >= 0 && !GameScene.IsInput(arg.Substring(0, space))) space = arg.IndexOf(' ', space + 1);
                    if (space < 0 && !GameScene.IsInput(arg)) throw new ArgumentException("no input in " + arg);
                    if (space < 0) GameScene.Type(arg, "");
                    else GameScene.Type(arg.Substring(0, space), arg.Substring(space + 1));
                    break;
                case "show":
                    foreach (string line in GameScene.Show(arg)) Console.WriteLine(line);
                    break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
        return true;
    }
}

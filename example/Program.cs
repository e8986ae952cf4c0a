// The example host's start: `dotnet run --project example [seed]`, then one command a line on standard input
// (see README.md). It loads the menu, as the engine loads the first scene, and plays until the input ends or
// the game quits.
using System;
using UnityEngine.StandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        UnityEngine.Random.seed = args.Length > 0 ? int.Parse(args[0]) : 1;
        Scenes.Register();
        var host = new Host();
        // The screen of the frame that asked for the level, the loading screen, before the level.
        Engine.LevelLoaded += name =>
        {
            if (Engine.Drawn.Count > 0) host.ShowScreen();
            Console.WriteLine($"== loaded {name} ==");
        };
        Engine.LoadLevel("mainmenu");
        host.Run(0.5f);
        host.Show();
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            if (!host.Command(line)) Console.WriteLine("commands: up down left right enter escape a b | click <text> | type <text> | stick <x> <y> | touch <x> <y> [<x> <y>] | wait <seconds>");
            host.Show();
        }
        if (Engine.HasQuit) Console.WriteLine("== the game quit ==");
    }
}

using System;
using System.IO;

/// <summary>The start: does the Unity player's part for the game's scripts, driven by typed commands.</summary>
public static class Program
{
    public static int Main(string[] args)
    {
        string folder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".spacegame");
        Game.Start(folder);
        string line;
        while (!Game.Quit && (line = Console.ReadLine()) != null)
        {
            if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            try { Console.Write(Game.Run(line)); }
            catch (Exception ex) { Console.WriteLine("! " + ex.Message); }
        }
        Console.WriteLine("Bye.");
        return 0;
    }
}

using System;
using System.IO;
using UnityEngine;

/// <summary>Starts the program as host/ does, in a fresh data folder, and plays up to a new game.</summary>
public static class TestGame
{
    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "spacegame-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    public static string Start()
    {
        string folder = NewFolder();
        Game.Start(folder);
        return folder;
    }
}

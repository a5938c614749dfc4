using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Starts the program as host/ does, in a fresh data folder, and plays up to a new game.</summary>
public static class TestGame
{
    public static string NewFolder()
    {
        string folder = Path.Combine(Path.GetTempPath(), "spacegame-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(folder);
        return folder;
    }

    /// <summary>The program's start in a fresh folder: the main menu.</summary>
    public static string Start()
    {
        string folder = NewFolder();
        Game.Start(folder);
        return folder;
    }

    /// <summary>The program's start, then a new game from its main menu (FromMenu).</summary>
    public static Ship NewGame(string folder = null)
    {
        if (folder == null) Start(); else Game.Start(folder);
        return FromMenu();
    }

    /// <summary>Main menu -> slots -> slot 0 -> the profile card: plays until the player's ship flies.</summary>
    public static Ship FromMenu()
    {
        Game.Run("click SlotsButton");
        Game.Run("click Slot0");
        Game.Run("click ProfileChoose");
        if (!Game.Until(() => SceneManager.GetActiveScene().name == "PlayMode" && PlayerShip != null && !Core.Main.Paused && GameObject.Find("LoadingScreen") == null))
            throw new Exception("the new game did not start: scene " + SceneManager.GetActiveScene().name + " ship " + (PlayerShip != null) + " paused " + (Core.Main != null ? Core.Main.Paused.ToString() : "no core") + " loading " + (GameObject.Find("LoadingScreen") != null));
        return PlayerShip;
    }

    /// <summary>What the game prints (Debug.Log goes to standard output) while act runs.</summary>
    public static string Printed(Action act)
    {
        TextWriter console = System.Console.Out;
        var output = new StringWriter();
        System.Console.SetOut(output);
        try { act(); }
        finally { System.Console.SetOut(console); }
        return output.ToString();
    }

    /// <summary>Runs a line of Lua in the pause menu's console, as the user types it, and resumes.</summary>
    public static void Console(string lua)
    {
        Game.Run("key escape");
        Game.Run("type ConsoleField " + lua);
        Game.Run("click ConsoleRun");
        Game.Run("click PauseResume");
    }

    public static Ship PlayerShip
    {
        get
        {
            PlayerController pc = PlayerController.Main;
            return pc != null && pc.person != null ? pc.person.Container?.HostEntity as Ship : null;
        }
    }
}

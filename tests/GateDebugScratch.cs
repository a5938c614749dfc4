using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GateDebugScratch
{
    [Fact]
    public void Dbg()
    {
        var log = new System.Text.StringBuilder();
        var oldOut = System.Console.Out;
        var sw = new StringWriter(); System.Console.SetOut(sw);
        try {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        var g = Object.FindObjectsOfType<GateEntity>().Single();
        ship.transform.position = g.transform.position - Vector3.up * 8;
        ship.transform.rotation = Quaternion.identity;
        Game.Run("key e");
        sw.WriteLine(Game.Show());
        Game.Seconds(5);
        sw.WriteLine(Game.Show());
        sw.WriteLine("MapName " + Core.Main.MapName + " paused " + Core.Main.Paused);
        Game.Run("key escape");
        sw.WriteLine(Game.Show());
        Game.Run("click PauseSave");
        Game.Start(folder);
        Game.Run("click SlotsButton");
        Game.Run("click Slot0");
        Game.Seconds(5);
        sw.WriteLine(Game.Show());
        sw.WriteLine("MapName " + Core.Main.MapName + " paused " + Core.Main.Paused);
        } finally { System.Console.SetOut(oldOut); File.WriteAllText("/tmp/gate9-debug.txt", sw.ToString()); }
    }
}

using System;
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class StoryTests
{
    readonly ITestOutputHelper o;
    public StoryTests(ITestOutputHelper o) { this.o = o; }

    static void FaceCommand(Ship ship, SpaceBase station)
    {
        Vector3 module = station.GetComponentInChildren<CommandModuleFunctionality>().transform.position;
        ship.transform.position = module - Vector3.up * 6;
        ship.transform.rotation = Quaternion.identity;
        ship.Velocity = Vector2.zero;
    }

    [Fact]
    public void ProbeQuest()
    {
        Ship ship = TestGame.NewGame();
        SpaceBase haven = UnityEngine.Object.FindObjectsOfType<SpaceBase>().First(b => b.UniqueName.StartsWith("Haven"));
        FaceCommand(ship, haven);
        Game.Run("wait 2");
        Game.Run("key e");
        o.WriteLine(Game.Show());
        Game.Run("click Option0");
        o.WriteLine(Game.Show());
        Game.Run("click Option0");
        o.WriteLine(Game.Show());
        o.WriteLine("taken " + PlayerController.Main.QuestsTaken.Count);
        Quest q = PlayerController.Main.QuestsTaken[0];
        o.WriteLine("cargo " + string.Join(",", ship.Cargo.Items.Select(i => i.ID)) + " money " + PlayerController.Main.person.Money + " reward " + q.Reward + " taker " + q.Taker.UniqueName);
        Game.Run("key tab");
        Game.Run("click TabQuests");
        o.WriteLine(Game.Show());
        Game.Run("click QuestItem");
        Game.Run("click QuestTrack");
        o.WriteLine(Game.Show());
        o.WriteLine("markers " + string.Join(",", UnityEngine.Object.FindObjectsOfType<UIMapMarker>().Select(m => m.name)));
        Game.Run("click TabClose");
        FaceCommand(ship, q.Taker);
        Game.Run("wait 2");
        Game.Run("key e");
        o.WriteLine(Game.Show());
        o.WriteLine("money " + PlayerController.Main.person.Money + " state " + q.state + " taken " + PlayerController.Main.QuestsTaken.Count);
    }
}

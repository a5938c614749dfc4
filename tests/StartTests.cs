/*
 * Drives the game end to end through the TestGame and Game helpers: starting a new game, saving it
 * from the pause menu, loading it back from a slot, deleting a slot and quitting. PlayAndSave is
 * shared by three tests. It changes the ship's position, the first passenger's money, two
 * entities' health and the asteroid's tags before saving, and the save and load tests check those
 * same values on disk or after loading. State passes between a save and a later Game.Start only
 * through the folder that TestGame.NewFolder returns.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests
{
    /// <summary>
    /// The asteroid is found again on each access rather than cached, so it reads whichever scene
    /// is current, including the one present after a load. Single throws unless exactly one
    /// Decoration has this ID.
    /// </summary>
    static Decoration Asteroid { get { return Object.FindObjectsOfType<Decoration>().Single(d => d.ID == "Asteroid"); } }

    [Fact]
    public void NewGameLoadsTheMapAndHandsTheShipToThePlayer()
    {
        Ship ship = TestGame.NewGame();
        // The player must control the ship's first passenger and the ship must have no AI
        // controller, while every other ship with people aboard must have one.
        Assert.Same(ship.Passengers.Passengers[0], PlayerController.Main.person);
        Assert.Null(ship.GetComponent<ArtificialController>());
        foreach (Ship other in Object.FindObjectsOfType<Ship>())
            if (other != ship && other.Passengers.Passengers.Count > 0) Assert.NotNull(other.GetComponent<ArtificialController>());
        Assert.True(Core.Main.Entities.Count > 3);
        Assert.False(Core.Main.Paused);
        // Each entity grows from nothing to its full scale (the asteroid's is 3).
        Game.Seconds(1);
        Assert.Equal(3f, Asteroid.transform.localScale.x, 0.0001);
    }

    /// <summary>New game, fly off a little, earn some money, then the pause menu's Save.</summary>
    static string PlayAndSave(out Vector3 position)
    {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        ship.transform.position = new Vector3(30, -20, 0);
        ship.Passengers.Passengers[0].Money = 1234;
        ((InteractOnlyEntity)Core.Main.Entities["DerelictWreck"]).Damage(100);
        Object.FindObjectOfType<MobBase>().Damage(100);
        Asteroid.Tags = "ore";
        // PauseSave is clicked only after escape has opened the pause menu, so these two commands
        // must stay in this order.
        Game.Run("key escape");
        Game.Run("click PauseSave");
        // The position is read after the save, so the caller compares against what was written.
        position = ship.transform.position;
        return folder;
    }

    [Fact]
    public void SaveWritesTheSlot()
    {
        string slot = Path.Combine(PlayAndSave(out _), "Slots", "0");
        foreach (string file in new[] { "Player.ship", "gData.info", "Haven.map", "Haven.map_info" })
            Assert.True(File.Exists(Path.Combine(slot, file)), file);
        // Player.ship holds a path rather than ship data: its trimmed text must name an existing
        // file.
        Assert.True(File.Exists(File.ReadAllText(Path.Combine(slot, "Player.ship")).Trim()));
        Assert.Contains("Haven", File.ReadAllText(Path.Combine(slot, "gData.info")));
        // An entity's people are saved beside it in the slot, not into the shipped data.
        Assert.True(File.Exists(Path.Combine(slot, "Haven", "ENT_DerelictWreck", "pcontainer0.pcontainer")));
    }

    [Fact]
    public void ContinueBringsTheSavedGameBack()
    {
        string folder = PlayAndSave(out Vector3 saved);
        // The cargo count is taken before Game.Start, while the saved game is still running, so it
        // can be compared after loading.
        int items = TestGame.PlayerShip.Cargo.Items.Count;
        Game.Start(folder);
        Game.Run("click SlotsButton");
        // The saved slot 0 shows something other than the default label, while the unused slot 1
        // keeps "New Game".
        Assert.NotEqual("New Game", Game.Find("Slot0Label").GetComponent<UnityEngine.UI.Text>().text);
        Assert.Equal("New Game", Game.Find("Slot1Label").GetComponent<UnityEngine.UI.Text>().text);
        Game.Run("click Slot0");
        // Loading does not finish at once, so Until polls until the player ship exists and the
        // game is unpaused.
        Assert.True(Game.Until(() => TestGame.PlayerShip != null && !Core.Main.Paused));
        Ship ship = TestGame.PlayerShip;
        Assert.Equal("Haven", Core.Main.MapName);
        // The position is compared within 1 unit rather than exactly.
        Assert.True(Vector3.Distance(saved, ship.transform.position) < 1f);
        Assert.Equal(1234, ship.Passengers.Passengers[0].Money);
        Assert.Equal(items, ship.Cargo.Items.Count);
        Assert.Equal(200, Core.Main.Entities["DerelictWreck"].CurrentHealth);
        Assert.Equal(500, Object.FindObjectOfType<MobBase>().CurrentHealth);
        Assert.Equal("ore", Asteroid.Tags);
    }

    [Fact]
    public void AStationWithOverAHundredModulesOfOneKindComesBackWhole()
    {
        string folder = TestGame.NewFolder();
        TestGame.NewGame(folder);
        SpaceBase haven = Core.Main.Base["HavenStation"];
        // 101 Farms are added to Haven's 7 modules, so 108 must come back after the reload.
        for (int i = 0; i < 101; i++) haven.BuildNewModule(DatabaseCollection.Main.SBmoduleTemplates.GetSpaceBaseModuleFromID("Farm"));
        Game.Run("key escape");
        Game.Run("click PauseSave");
        Game.Start(folder);
        Game.Run("click SlotsButton");
        Game.Run("click Slot0");
        Assert.True(Game.Until(() => TestGame.PlayerShip != null && !Core.Main.Paused));
        Assert.Equal(108, Core.Main.Base["HavenStation"].Modules.Count);
    }

    [Fact]
    public void DeletingASlotRemovesItsFolder()
    {
        string folder = PlayAndSave(out _);
        Game.Start(folder);
        Game.Run("click SlotsButton");
        Game.Run("click Slot0Delete");
        // Deleting removes the slot folder and resets the slot's label to the default.
        Assert.False(Directory.Exists(Path.Combine(folder, "Slots", "0")));
        Assert.Equal("New Game", Game.Find("Slot0Label").GetComponent<UnityEngine.UI.Text>().text);
    }

    [Fact]
    public void ExitQuitsTheProgram()
    {
        TestGame.Start();
        Game.Run("click ExitButton");
        // Clicking Exit sets Game.Quit instead of ending the test process.
        Assert.True(Game.Quit);
    }
}

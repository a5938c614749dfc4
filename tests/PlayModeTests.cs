using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>Play mode after a new game: flight, interaction, camera and maps, fog, time and economy, pause, death, the test-version limiter.</summary>
public class PlayModeTests
{
    static Vector2 Thrust(Ship ship, Vector2 dir)
    {
        Vector2 sum = Vector2.zero;
        foreach (DataReturn d in ship.Request(new ThrustRequest { Direction = dir }))
            if (d is ThrustData t) sum += t.Thrust;
        return sum;
    }

    /// <summary>Puts the ship at rest at a point, its nose turned by the angle (degrees, counterclockwise from up).</summary>
    static void Place(Ship ship, Vector2 pos, float angle = 0)
    {
        ship.transform.position = pos;
        ship.transform.rotation = Quaternion.Euler(0, 0, angle);
        ship.Velocity = Vector2.zero;
        Game.Run("wait 1");
    }

    static bool Open(JoystickControlledMenu menu) { return JoystickControlledMenu.OpenMenu == menu; }

    [Fact]
    public void HeldKeysAndMouseFlyTheShipAsItsEngineAndHullAllow()
    {
        Ship ship = TestGame.NewGame();
        Vector2 forward = Thrust(ship, Vector2.up), side = Thrust(ship, Vector2.right);

        // W for one frame: the engine's forward thrust over the ship's mass, along its nose.
        Game.Run("key w");
        Assert.Equal(forward.y * Time.fixedDeltaTime / ship.Mass, ship.Velocity.y, 0.001);
        Assert.Equal(0, ship.Velocity.x, 0.001);

        // A hard mouse move to the right turns the ship clockwise for that frame, as far as the hull allows.
        Game.Run("mouse 960 540");
        Quaternion before = ship.transform.rotation;
        Game.Run("mouse 1960 540");
        Game.Run("wait 5");
        Assert.Equal(ship.GetMaxAngle(), Quaternion.Angle(before, ship.transform.rotation), 0.005);
        Assert.True(ship.transform.up.x > 0);

        // Roll (left shift) while D is held dashes sideways far beyond the side thrust of those frames.
        Game.Run("press d");
        Game.Run("key leftShift");
        Game.Run("release d");
        Assert.True(ship.Velocity.x > 2 * 3 * side.x * Time.fixedDeltaTime / ship.Mass, "dash " + ship.Velocity);

        Vector3 p = ship.transform.position;
        Game.Run("key w 25");
        Assert.True(ship.transform.position.y - p.y > 5);

        // A worn-out engine still gives 30 percent of its thrust.
        ship.EquipmentSlots.SelectMany(s => s.localContainer.Items).OfType<Engine>().Single().Durability = 0;
        Assert.Equal(0.3f * forward.y, Thrust(ship, Vector2.up).y, 0.001);
    }

    [Fact]
    public void ThePromptNamesWhatIsAheadAndEOpensItsDialogue()
    {
        Ship ship = TestGame.NewGame();
        Text label = Game.Find("InteractableText").GetComponent<Text>();

        // The Haven command module is at (35.25, 35.25): 6 units ahead of the nose.
        Place(ship, new Vector2(35.25f, 29.25f));
        Assert.Equal("(E) Command Center", label.text);
        Assert.True(Game.OnScreen(label));

        // Turned away, the label is parked off screen and E does nothing.
        Place(ship, new Vector2(35.25f, 29.25f), 180);
        Assert.False(Game.OnScreen(label));
        Game.Run("key e");
        Assert.True(JoystickControlledMenu.OpenMenu == null);

        Place(ship, new Vector2(35.25f, 29.25f));
        Game.Run("wait 10");
        Game.Run("key e");
        Assert.True(Open(InterfaceCore.Main.nodeView));
        Assert.True(Core.Main.Paused);
    }

    [Fact]
    public void CameraFollowsTheShipAndTheMapsPanZoomAndTakeAUserMarker()
    {
        Ship ship = TestGame.NewGame();
        Game.Run("key w 100");
        Game.Run("waits 3");
        Assert.True(ship.transform.position.y > 20);
        Assert.True(Vector2.Distance(ship.transform.position, GameCamera.Main.transform.position) < 0.1f);

        // Settings' view slider scales the camera: 25 x Core.FOW.
        Game.Run("key escape");
        Game.Run("click PauseSettings");
        Game.Run("slider FOW 0.8");
        Game.Run("click SettingsBack");
        Game.Run("click PauseResume");
        Assert.Equal(20, GameCamera.Main.MainCamera.orthographicSize, 0.001);

        // Markers: the player, both stations' command modules, Haven's market/workshop/harbour, on both maps.
        Assert.Contains(UIMap.Main.Markers, m => m.Type == UIMarker.UIMarkerType.Player && m.Aim == ship.transform);
        Assert.Equal(2, UIMap.Main.Markers.Count(m => m.Type == UIMarker.UIMarkerType.Command));
        UIMapContainer map = Game.Find("MapView").GetComponent<UIMapContainer>();
        Assert.Equal(UIMap.Main.Markers.Count, map.Markers.Count);
        Assert.Equal(UIMap.Main.Markers.Count, Game.Find("Minimap").GetComponent<UIMapContainer>().Markers.Count);

        // Tab menu -> Map: D pans, "=" zooms in, a click on the map drops the user marker there.
        Game.Run("key tab");
        Game.Run("click TabMap");
        Camera cam = map.RenderCamera;
        Vector3 pos = cam.transform.position;
        float size = cam.orthographicSize;
        Game.Run("key d 5");
        Assert.True(cam.transform.position.x > pos.x + 5 * size / 30 - 1);
        Game.Run("key equals 5");
        Assert.True(cam.orthographicSize < size);
        Game.Run("uiclick MapView");
        UIMarker user = UIMap.Main.Markers.Single(m => m.Type == UIMarker.UIMarkerType.UserMarker);
        Assert.True(Vector2.Distance(cam.transform.position, user.Aim.position) < 0.1f);
        Assert.Contains(map.Markers, m => m.Aim == user.Aim);
    }

    [Fact]
    public void FogLiftsAroundTheShipAndShowsTheMarkersThere()
    {
        Ship ship = TestGame.NewGame();
        Game.Run("wait 2");
        // The outpost's command module (230, 130) lies in an unknown cell: its markers are clear.
        UIMapMarker[] outpost = UnityEngine.Object.FindObjectsOfType<UIMapMarker>().Where(m => m.Aim != null && m.Aim.position.x > 200).ToArray();
        Assert.NotEmpty(outpost);
        Assert.Equal(FogOfWar.FogState.Unknown, FogOfWar.Main.GetFogState(new Vector2(230, 130)));
        Assert.All(outpost, m => Assert.Equal(0, m.im.color.a));
        Mesh mesh = FogOfWar.Main.GetComponent<MeshFilter>().sharedMesh;

        Place(ship, new Vector2(150, 120));
        Game.Run("wait 1");
        Assert.Equal(FogOfWar.FogState.Visited, FogOfWar.Main.GetFogState(new Vector2(230, 130)));
        Assert.Equal(FogOfWar.FogState.Unknown, FogOfWar.Main.GetFogState(new Vector2(450, 120)));
        Assert.All(outpost, m => Assert.Equal(1, m.im.color.a));

        // The redrawn mesh (the same one) has a hole, a quad with no triangles, over each visited cell and only there.
        FogOfWar fog = FogOfWar.Main;
        Assert.Same(mesh, fog.GetComponent<MeshFilter>().sharedMesh);
        int[] t = mesh.triangles;
        Assert.Empty(Enumerable.Range(0, fog.StartWidth * fog.StartHeight).Select(q => new Vector2Int(q / fog.StartHeight - fog.StartWidth / 2, q % fog.StartHeight - fog.StartHeight / 2))
            .Where((cell, q) => (t[q * 6 + 1] == 0) != (fog.Map[cell] == FogOfWar.FogState.Visited)));
    }

    [Fact]
    public void EachDayRefreshesTheStationsAndPricesFollowInflation()
    {
        Ship ship = TestGame.NewGame();
        // One game day a second instead of a minute.
        GlobalTime.Main.TModifier = 1;
        ResourceShopFunctionality market = UnityEngine.Object.FindObjectsOfType<ResourceShopFunctionality>().First();
        Item item = ship.Cargo.Items[0];
        float price = market.FormPrice(item, false), inflation = Economics.Main.Inflation;
        SpaceBase[] stations = Core.Main.Base.Values.ToArray();
        float[] revenue = stations.Select(s => s.Revenue).ToArray();

        Assert.True(Game.Until(() => GlobalTime.Main.DayNumber == 1, 100));
        Assert.Equal(stations.Length, TimerLauncher.Main.Timers.Count(t => t.func.Target is SpaceBase));
        Game.Run("waits 0.2");
        Assert.Equal(1 + Mathf.Log(1 + GlobalTime.Main.GTime / 100), Economics.Main.Inflation, 0.001);
        Assert.Equal(price * Economics.Main.Inflation / inflation, market.FormPrice(item, false), 0.1);

        // Within 3 s every station has refreshed: revenue comes in (or a project takes it).
        Game.Run("waits 3");
        for (int i = 0; i < stations.Length; i++)
            Assert.True(stations[i].Revenue != revenue[i] || stations[i].CurrentProject != null, stations[i].name);
    }

    [Fact]
    public void PauseMenuPausesSavesRunsLuaAndLeavesForTheMainMenu()
    {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        Game.Run("key escape");
        PauseMenu pause = InterfaceCore.Main.Pause;
        Assert.True(Open(pause));
        Assert.True(Core.Main.Paused);
        float t = GlobalTime.Main.GTime;
        Game.Run("waits 1");
        Assert.Equal(t, GlobalTime.Main.GTime);

        // The console runs the typed Lua with the game's functions.
        string output = TestGame.Printed(() =>
        {
            Game.Run("type ConsoleField Print(GetPlayerPosition())");
            Game.Run("click ConsoleRun");
            Game.Run("wait 2");
        });
        Assert.Contains("Sequence LUA:::" + (Vector2)ship.transform.position, output);

        Game.Run("click PauseSave");
        Assert.True(File.Exists(Path.Combine(folder, "Slots", "0", "gData.info")));
        Assert.True(File.Exists(Path.Combine(folder, "Slots", "0", "Player.ship")));

        Game.Run("click PauseSettings");
        Assert.True(Open(UnityEngine.Object.FindObjectOfType<SettingsMenu>()));
        Game.Run("click SettingsBack");
        Game.Run("click PauseResume");
        Assert.True(JoystickControlledMenu.OpenMenu == null);
        Assert.False(Core.Main.Paused);

        // The on-screen pause button opens the same menu.
        Game.Run("click PauseButton");
        Assert.True(Open(pause));
        Game.Run("click PauseMainMenu");
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "MainMenu", 100));
    }

    [Fact]
    public void DeathDropsTheCargoAndReloadBringsBackTheSavedGame()
    {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        Place(ship, new Vector2(20, 60));
        Game.Run("key escape");
        Game.Run("click PauseSave");
        Game.Run("click PauseResume");

        Place(ship, new Vector2(-20, -80));
        // Cargo: the new game's two items and three more guns.
        for (int k = 0; k < 3; k++) ship.Cargo.AddItem(ItemFactory.GenerateItemFromID(ship.Cargo.Items.First(i => !i.Stackable).ID, 1));
        int cargo = ship.Cargo.Items.Count;
        int crates = UnityEngine.Object.FindObjectsOfType<ItemCrate>().Length;
        ship.Damage(ship.CurrentHealth);
        Game.Run("wait 2");
        Assert.True(ship == null);
        Assert.DoesNotContain(UIMap.Main.Markers, m => m.Aim == null); // the player's marker went with the ship
        Assert.Equal(crates + cargo, UnityEngine.Object.FindObjectsOfType<ItemCrate>().Length);
        Assert.True(Open(DeathPanel.Main));
        Assert.True(Core.Main.Paused);

        Game.Run("click DeathReload");
        Assert.True(Game.Until(() => TestGame.PlayerShip != null && GameObject.Find("LoadingScreen") == null && !Core.Main.Paused, 500));
        Assert.True(Vector2.Distance(new Vector2(20, 60), TestGame.PlayerShip.transform.position) < 0.1f);
        Assert.Equal(2, TestGame.PlayerShip.Cargo.Items.Count);
        Assert.True(JoystickControlledMenu.OpenMenu == null);

        TestGame.PlayerShip.Damage(10000);
        Game.Run("wait 2");
        Game.Run("click DeathMainMenu");
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "MainMenu", 100));
    }

    [Fact]
    public void TestVersionLimiterCoversTheScreenBeyond500Units()
    {
        Ship ship = TestGame.NewGame();
        Canvas limiter = Game.Find("TestVersionLimiter").GetComponent<Canvas>();
        Assert.False(limiter.enabled);
        Place(ship, new Vector2(400, 320));
        Assert.True(limiter.enabled);
        Assert.Contains("edge of the test version", Game.Show());
        Place(ship, new Vector2(400, 290));
        Assert.False(limiter.enabled);
    }
}

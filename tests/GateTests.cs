/*
 * Plays a new game through a map gate and back, checking that travel lands the ship beside the
 * arrival gate, that a save made on the far map continues there, and that the first map keeps its
 * state. Jump is the shared step: it parks the ship below the current map's single gate, presses
 * E, then waits until the map name, the gate on the new map and the unpaused state all match. The
 * asteroid is moved before leaving so its position can be compared on return.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GateTests
{
    static GateEntity GateOnMap()
    {
        // Single throws unless the loaded scene holds exactly one GateEntity, so every map visited
        // here must have one gate.
        return Object.FindObjectsOfType<GateEntity>().Single();
    }

    static Decoration Asteroid()
    {
        return Object.FindObjectsOfType<Decoration>().Single(d => d.ID == "Asteroid");
    }

    /// <summary>Puts the ship 8 units below the map's gate, nose up, and presses Interact; plays until it stands at the other map's gate.</summary>
    static GateEntity Jump(Ship ship, string map, string arrivalGate)
    {
        // Eight units below, with identity rotation, puts the gate straight ahead of the nose when
        // E is pressed.
        ship.transform.position = GateOnMap().transform.position - Vector3.up * 8;
        ship.transform.rotation = Quaternion.identity;
        // Zeroing the velocity keeps the ship from drifting away from the gate before the key
        // press.
        ship.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        Game.Run("key e");
        // The travel label is read right after the key press and must already name the
        // destination.
        Assert.Equal(map, MapTravelLabel.Main.Label.text);
        // Checking the arrival gate's name as well as the map name rules out finding the departure
        // gate.
        Assert.True(Game.Until(() => Core.Main.MapName == map && GateOnMap().UniqueName == arrivalGate && !Core.Main.Paused), "no arrival at " + arrivalGate);
        Game.Seconds(1);
        GateEntity gate = GateOnMap();
        Assert.Same(ship, TestGame.PlayerShip);
        Assert.True(Vector3.Distance(ship.transform.position, gate.transform.position) < 40, "ship at " + ship.transform.position);
        // Gate.Main must sit exactly where the arrived map's gate entity is.
        Assert.Equal(gate.transform.position, Gate.Main.transform.position);
        return gate;
    }

    [Fact]
    public void GateTakesTheShipToTheOtherMapAndBackAsLeftAndContinueStartsThere()
    {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        // A position the asteroid would not hold on its own, compared after the return to Haven.
        Asteroid().transform.position = new Vector3(-77, 66, 0);

        GateEntity there = Jump(ship, "Frontier", "GateToHaven");
        Assert.Equal("ToHaven", there.ID);
        Assert.DoesNotContain(Core.Main.Entities.Values, e => e.UniqueName == "HavenStation");

        // Saved in Frontier, a Continue from the main menu starts there.
        Game.Run("key escape");
        Game.Run("click PauseSave");
        Game.Start(folder);
        Game.Run("click SlotsButton");
        Game.Run("click Slot0");
        // Continue counts as finished only once PlayMode is active, a player ship exists and the
        // loading screen object is gone.
        Assert.True(Game.Until(() => SceneManager.GetActiveScene().name == "PlayMode" && TestGame.PlayerShip != null && GameObject.Find("LoadingScreen") == null), "no continue");
        Assert.Equal("Frontier", Core.Main.MapName);
        ship = TestGame.PlayerShip;
        Assert.True(Vector3.Distance(ship.transform.position, GateOnMap().transform.position) < 40, "continued at " + ship.transform.position);

        // Back in Haven, the map is as the player left it.
        Jump(ship, "Haven", "GateToFrontier");
        Assert.Equal(new Vector3(-77, 66, 0), Asteroid().transform.position);
        Assert.Contains(Core.Main.Entities.Values, e => e.UniqueName == "HavenStation");
    }
}

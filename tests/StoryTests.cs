/*
 * Each test starts a new game with TestGame.NewGame and drives it through Game.Run commands (keys,
 * clicks, frame and second waits). It then checks the results in shared singletons such as
 * Core.Main, PlayerController.Main, EventManager.Main and UIMap.Main, or in UI text found by
 * object name. The helpers find a station by entity name, read a Text, test whether an object or a
 * floating line is on screen, and set the ship up to interact. Every assertion depends on the
 * order of the commands before it, because each Game.Run advances the game before the check reads
 * its state.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>Quests, events, dialogue, Lua sequences and adventures, played from a new game.</summary>
public class StoryTests
{
    /// <summary>
    /// A direct cast, so an entity of another type under that name throws instead of giving null.
    /// </summary>
    static SpaceBase Station(string name) { return (SpaceBase)Core.Main.Entities[name]; }

    /// <summary>
    /// Reads the label's current text, so it must be called after the command that fills it.
    /// </summary>
    static string Text(string name) { return Game.Find(name).GetComponent<UnityEngine.UI.Text>().text; }

    static bool OnScreen(string name) { return Game.OnScreen(Game.Find(name).transform); }

    /// <summary>
    /// Null lines are skipped, and the text must match exactly, not just appear within a line.
    /// </summary>
    static bool Floating(string text) { return OnScreenText.instance.lines.Any(l => l != null && l.TextToDisplay == text); }

    /// <summary>Puts the ship 6 units below the thing and nose up, then presses the interact key.</summary>
    static void InteractWith(Ship ship, Transform thing)
    {
        // With an identity rotation the nose points up, so 6 units below puts the thing straight
        // ahead at the prompt's range.
        ship.transform.position = thing.position - Vector3.up * 6;
        ship.transform.rotation = Quaternion.identity;
        ship.Velocity = Vector2.zero;
        // The two frames let the prompt pick up the target before E is pressed; pressing at once
        // could interact with nothing.
        Game.Run("wait 2");
        Game.Run("key e");
    }

    /// <summary>
    /// Takes the first CommandModuleFunctionality among the station's children and returns its
    /// transform as the interaction target.
    /// </summary>
    static Transform CommandModule(SpaceBase station) { return station.GetComponentInChildren<CommandModuleFunctionality>().transform; }

    /// <summary>Runs a line of Lua from the pause menu's console.</summary>
    [Fact]
    public void CommandModuleOffersAQuestThatIsTrackedDeliveredAndPaid()
    {
        Ship ship = TestGame.NewGame();
        InteractWith(ship, CommandModule(Station("HavenStation")));
        Assert.Equal("Command center here. How can the station help you, pilot?", Text("NodeDescription"));
        Game.Run("click Option0"); // Do you have any work for me?
        Assert.Contains("medical supplies", Text("NodeDescription"));
        Game.Run("click Option0"); // I accept -> AcceptQuest

        // Assert.Single fails on zero quests or on more than one, and returns the only quest.
        Quest q = Assert.Single(PlayerController.Main.QuestsTaken);
        Assert.Equal(QuestType.Delivery, q.Type);
        // Accepting puts the quest's delivery item into the cargo, and delivery later takes it out
        // again.
        Assert.Contains(q.ObjectForAction as Item, ship.Cargo.Items);
        Assert.Equal("Expires in 10 days", Text("IndicatorQuestDeadline"));
        Game.Run("key tab");
        Game.Run("click TabQuests");
        Game.Run("click QuestItem");
        Game.Run("click QuestTrack"); // taking it tracked it; this untracks it
        Assert.DoesNotContain(UIMap.Main.Markers, m => m.Type == UIMarker.UIMarkerType.Quest);
        Game.Run("click QuestTrack");
        Assert.Contains(UIMap.Main.Markers, m => m.Type == UIMarker.UIMarkerType.Quest && m.Aim == q.Taker.transform);
        Game.Run("click TabClose");

        // Money is read just before delivering, so the comparison isolates the reward.
        int money = PlayerController.Main.person.Money;
        InteractWith(ship, CommandModule(q.Taker));
        Assert.Equal(QuestState.Rewarded, q.state);
        // The base reward of 400 is scaled by inflation and truncated, e.g. an inflation of 1.2
        // gives 480.
        Assert.Equal(money + (int)(400 * Economics.Main.Inflation), PlayerController.Main.person.Money);
        Assert.DoesNotContain(q.ObjectForAction as Item, ship.Cargo.Items);
        Assert.Equal("The supplies arrived just in time. Thank you, pilot.", Text("NodeDescription"));
        Assert.True(Floating("Delivery complete.")); // its finish sequence
    }

    [Fact]
    public void StationEventClockRaisesARaidAndAStationEventThatEnds()
    {
        TestGame.NewGame();
        SpaceBase haven = Station("HavenStation");
        var events = EventManager.Main.ActiveEvents;
        string printed = TestGame.Printed(() =>
        {
            // At most 40 ticks, stopping as soon as a raid and a station event are both active,
            // since one tick raises only one event.
            for (int i = 0; i < 40 && !(events.Any(e => e.Type == Event.EventType.Raid) && events.Any(e => e.Type == Event.EventType.Station)); i++)
            {
                haven.TillNextEvent = 0; // the clock's next tick raises an event by the station's tags
                Game.Run("wait 1");
            }
        });
        // First throws if the loop ran out without a raid, which fails the test at this point.
        Event raid = events.First(e => e.Type == Event.EventType.Raid);
        Event shortage = events.First(e => e.Type == Event.EventType.Station);
        Assert.Same(haven, shortage.Starter);

        // The raid: a leader from the station's citizens, its long-term goal and a Boss marker.
        Person leader = Core.Main.GetPeopleInRadius(haven.transform.position, 300).First(p => p.CurrentRaid != null);
        Assert.Equal("RaidNest", ((ArtificialController)leader.CurrentRaid.Leader.controller).Goal.ID);
        // The count is read from the raid's people list, so the printed recruitment line must
        // match its current size.
        Assert.Contains("People recruited: " + leader.CurrentRaid.people.Count + "\n", printed); // the leader once
        Assert.Contains(UIMap.Main.Markers, m => m.Type == UIMarker.UIMarkerType.Boss);
        Assert.Equal(raid.Name, Text("UrgentEventName"));
        // The station event: its resource modifier on the station.
        Assert.NotEmpty(haven.modifiers);
        Assert.Contains(haven.modifiers[0].GetDescription(), shortage.Description);

        Game.Run("key tab");
        Game.Run("click TabEvents");
        // Exactly one visible tab entry is expected for each active event.
        Assert.Equal(events.Count, Object.FindObjectsOfType<EventTabMenuRepresentation>().Count(r => Game.OnScreen(r.transform)));
        Game.Run("click TabClose");

        // A day later (a minute of play) the shortage is over: archived, its follow-up sequence run.
        Assert.True(Game.Until(() => EventManager.Main.ArchivedEvents.Contains(shortage), 4000));
        // Archiving removes the event from both the manager's active list and the station's own
        // list.
        Assert.DoesNotContain(shortage, EventManager.Main.ActiveEvents);
        Assert.DoesNotContain(shortage, haven.currentEvents);
        Assert.True(Floating("The food shortage is over."));
        Assert.Contains(raid, EventManager.Main.ActiveEvents); // ten days long
    }

    [Fact]
    public void LuaFromThePauseConsoleCallsTheGamesFunctions()
    {
        Ship ship = TestGame.NewGame();
        int entities = Core.Main.Entities.Count;
        // The new ship is stored in the global pirate, which the later PirateHunt quest targets.
        TestGame.Console("pirate = CreateEntity(\"Pirate\", 20, 0, 0)");
        Assert.Equal(entities + 1, Core.Main.Entities.Count);
        // Picks the last ship in Values as the one just created.
        Ship pirate = Core.Main.Entities.Values.OfType<Ship>().Last();
        Assert.True(pirate.Passengers.Passengers[0].CheckTag("pirate"));

        TestGame.Console("CreateEntity(\"\", 0, 30, 0)"); // no template has an empty ID
        // The count is unchanged: the failed creation adds no entity.
        Assert.Equal(entities + 1, Core.Main.Entities.Count);

        TestGame.Console("GiveItem(\"Metals\")");
        Assert.Contains(ship.Cargo.Items, i => i.ID == "Metals");

        TestGame.Console("ShowFloatingText(\"Hello\", 0.5, 100)"); // text, fade-in seconds, offset down
        OnScreenTextLine line = OnScreenText.instance.lines.Last();
        Assert.Equal(140, line.transform.localPosition.y, 0.001);
        Assert.Equal(0.5f, line.FadeIn);
        TestGame.Console("ClearFloatingText()");
        Assert.Empty(OnScreenText.instance.lines);

        // A local event pushes its info piece to everyone around the nearest station (the player too).
        TestGame.Console("LaunchEvent(\"NestSighting\")");
        Assert.Contains(EventManager.Main.ActiveEvents, e => e.ID == "NestSighting");
        Assert.Contains(PlayerController.Main.person.Memory.Pieces, p => p.ID == "PirateThreat" && p.VisibleToPlayer);

        // The sequence should run 1 s after the call, so the item is absent at first and present
        // after 1.2 s, leaving a 0.2 s margin.
        TestGame.Console("StartSequenceWithDelay(\"dyn:GiveItem('Water')\", 1)");
        Assert.DoesNotContain(ship.Cargo.Items, i => i.ID == "Water");
        Game.Run("waits 1.2");
        Assert.Contains(ship.Cargo.Items, i => i.ID == "Water");

        // Both sides truncate with the int cast, so the printed value matches exactly.
        Assert.Contains("Sequence LUA:::" + (int)(1000 * Economics.Main.Inflation), TestGame.Printed(() => TestGame.Console("Print(GetWithInflation(1000))")));

        // AddQuest takes a kill quest; destroying the target and talking to a station pays it.
        TestGame.Console("AddQuest(\"PirateHunt\")");
        // The quest is looked up by ID, and its target must be the ship created above.
        Quest hunt = PlayerController.Main.GetById("PirateHunt");
        Assert.Same(pirate, hunt.ObjectForAction);
        int money = PlayerController.Main.person.Money;
        // Killing the target completes the quest, but it is only rewarded when a station is talked
        // to.
        pirate.Kill();
        Game.Run("wait 2");
        Assert.Equal(QuestState.Completed, hunt.state);
        InteractWith(ship, CommandModule(Station("HavenStation")));
        Assert.Equal(QuestState.Rewarded, hunt.state);
        // The kill reward is 600 scaled by inflation, truncated the same way as the delivery
        // reward.
        Assert.Equal(money + (int)(600 * Economics.Main.Inflation), PlayerController.Main.person.Money);
    }

    [Fact]
    public void ASavedGameBringsBackTheQuestsRewardItsLostItemAndAnEventWithNoStation()
    {
        string folder = TestGame.NewFolder();
        Ship ship = TestGame.NewGame(folder);
        InteractWith(ship, CommandModule(Station("HavenStation")));
        Game.Run("click Option0");
        Game.Run("click Option0"); // the delivery quest is taken
        // The reward is recorded before saving so the loaded quest can be compared with it
        // exactly.
        float reward = PlayerController.Main.QuestsTaken[0].Reward;
        // Removing the item before saving checks that loading gives the quest a new copy to
        // deliver.
        ship.Cargo.Items.Remove(PlayerController.Main.QuestsTaken[0].ObjectForAction as Item); // the supplies are gone
        TestGame.Console("InvestIntoResearch(\"Plasma\", 5100)"); // its event has no starter or target
        Game.Run("key escape");
        Game.Run("click PauseSave");

        // Restarts from the main menu on the same folder, and Slot0 loads what PauseSave just
        // wrote.
        Game.Start(folder);
        Game.Run("click SlotsButton");
        Game.Run("click Slot0");
        Assert.True(Game.Until(() => TestGame.PlayerShip != null && !Core.Main.Paused && GameObject.Find("LoadingScreen") == null));
        Assert.Contains(EventManager.Main.ActiveEvents, e => e.Name == "Plasma weaponry researched");
        Quest q = Assert.Single(PlayerController.Main.QuestsTaken);
        Assert.Equal(reward, q.Reward);
        Assert.Contains(q.ObjectForAction as Item, TestGame.PlayerShip.Cargo.Items); // a new copy to deliver
        int money = PlayerController.Main.person.Money;
        InteractWith(TestGame.PlayerShip, CommandModule(q.Taker));
        Assert.Equal(QuestState.Rewarded, q.state);
        // The reward is a float here and is truncated to int as it is added to the money.
        Assert.Equal(money + (int)reward, PlayerController.Main.person.Money);
    }

    [Fact]
    public void MapAndProfileSequencesRunOnANewGame()
    {
        // Printing is captured across NewGame and 1.5 s of play, long enough for both start-up
        // sequences to print.
        string output = TestGame.Printed(() => { TestGame.NewGame(); Game.Run("waits 1.5"); });
        Assert.Contains("Sequence LUA:::Haven control: welcome, pilot.", output); // map OnInitialize
        Assert.Contains("Sequence LUA:::Welcome to Haven", output); // profile's SequenceToLaunch
        Assert.DoesNotContain("Error:", output);
        // The black screen has faded out, so the start sequences finished their fade.
        Assert.True(BlackScreen.instance.image.color.a < 0.01f);
    }

    [Fact]
    public void HailingAShipRunsTheChatTreeThroughItsController()
    {
        Ship ship = TestGame.NewGame();
        Ship trader = (Ship)Core.Main.Entities["TraderVega"];
        // Placing the ship 15 units to the trader's left puts it in reach of the hail key C.
        ship.transform.position = trader.transform.position + Vector3.left * 15;
        Game.Run("key c");
        Assert.True(OnScreen("TalkToPanel"));
        Game.Run("click TalkPerson");
        Game.Run("click TalkChoose");
        // The trader (ArtificialController) answered "Greetings" (its "inbattle" option is filtered out).
        Assert.Equal("Greetings, pilot. What do you need?", Text("NodeDescription"));
        Assert.Equal(trader.Passengers.Passengers[0].Name, Text("AskerName"));
        // The player's "money>5000" option is not shown.
        Assert.True(Game.Find("Option1").activeSelf);
        // GameObject.Find returns null for missing or inactive objects, so Option2 is either
        // absent or hidden.
        Assert.False(GameObject.Find("Option2") != null);
        Game.Run("click Option0"); // Any news around here?
        Assert.StartsWith("Pirates have a nest", Text("NodeDescription"));
        Game.Run("click Option0");
        // The second Option0 ends the conversation and closes the node view.
        Assert.False(OnScreen("NodeView"));
    }

    [Fact]
    public void AnOptionWhoseSequenceIsNotInTheModuleStillLeadsOn()
    {
        Ship ship = TestGame.NewGame();
        // This path reaches the first option of the node that the first Option0 leads to, which is
        // the option clicked below; its sequence is renamed to one that does not exist.
        DatabaseCollection.Main.treeBase.GetNodeFromID("Chat").Nodes[0].options[0].NextNode.options[0].Sequence = "NoSuchSequence";
        ship.transform.position = Core.Main.Entities["TraderVega"].transform.position + Vector3.left * 15;
        Game.Run("key c");
        Game.Run("click TalkPerson");
        Game.Run("click TalkChoose");
        Game.Run("click Option0");
        Assert.StartsWith("Pirates have a nest", Text("NodeDescription"));
        // No exception was recorded, so the missing sequence is skipped and the dialogue still
        // moves on.
        Assert.Empty(Runtime.Exceptions);
    }

    [Fact]
    public void TheWreckOpensItsAdventureWhoseTransitionsRunTheirActions()
    {
        Ship ship = TestGame.NewGame();
        InteractWith(ship, Core.Main.Entities["DerelictWreck"].transform); // IOE -> ExploreWreck -> StartAdventure
        Assert.True(OnScreen("AdventurePlayer"));
        Assert.StartsWith("The derelict freighter", AdventurePlayer.Main.Description.text);
        Game.Run("click AdventureOption0"); // into the cargo bay
        Assert.StartsWith("Crates of ore", AdventurePlayer.Main.Description.text);
        Game.Run("click AdventureOption1"); // back outside: Hull with its state 0
        Assert.EndsWith("You float back out through the torn hull.", AdventurePlayer.Main.Description.text);
        Game.Run("click AdventureOption0");
        Game.Run("click AdventureOption0"); // take a crate (GiveItem) and leave: the exit point
        Assert.Contains(ship.Cargo.Items, i => i.ID == "Metals");
        // Reaching the exit point closes the adventure view.
        Assert.False(OnScreen("AdventurePlayer"));
    }
}

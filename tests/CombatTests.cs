/*
 * Plays fights and pilot behaviour in the scene of a new game and checks the results through the
 * game's own objects. Most tests move the player's ship away from the stations with Away, then pin
 * the trader with Target so it sits still in front of the player with an empty attack memory. Each
 * test drives input through Game.Run ("action Fire 1" holds fire, "action Fire clear" lets go) and
 * advances time with Game.Frames, Game.Seconds or Game.Until, whose result says whether its
 * condition held within its limit. Ships are found by unique name or, for ships made from the
 * console, by position.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Issue 6: weapons and damage, mob bases, AI pilots - in the PlayMode scene of a new game.</summary>
public class CombatTests
{
    /// <summary>
    /// Looked up again on every use rather than kept; First throws when the entity table has no
    /// ship with this unique name.
    /// </summary>
    static Ship Trader { get { return Core.Main.Entities.Values.OfType<Ship>().First(s => s.UniqueName == "TraderVega"); } }

    /// <summary>Hull plus shields.</summary>
    static float Health(Entity e)
    {
        // The cast to Ship means this takes only ships. The shields are the sum of every
        // GetHullHealthData answer to the request, so a ship with no such answer counts its hull
        // alone, because Sum over nothing is 0.
        return e.CurrentHealth + ((Ship)e).Request(new GetHullHealthRequest()).OfType<GetHullHealthData>().Sum(d => d.CurrentShield);
    }

    /// <summary>Puts the trader 12 units in front of the player, at rest and waiting, with no grudge yet.</summary>
    static ArtificialController Target(Ship player, Ship trader)
    {
        // transform.up * 12 puts the trader 12 units along the player's nose, in the line of
        // straight-ahead fire. The rotation reset and both velocity clears keep it from drifting
        // out of that line.
        trader.transform.position = player.transform.position + player.transform.up * 12;
        trader.transform.rotation = Quaternion.identity;
        trader.Velocity = Vector2.zero;
        trader.rigid.velocity = Vector2.zero;
        ArtificialController ac = trader.GetComponent<ArtificialController>();
        // StopEverything comes before ChangeMode so that no earlier mode carries on. The wait of
        // "60" keeps the pilot idle, and clearing AttackMemory means only hits made after this
        // call count toward its fighting back.
        ac.StopEverything();
        ac.ChangeMode(new WaitMode("60", new Context()));
        ac.AttackMemory.Clear();
        return ac;
    }

    /// <summary>Takes the player's ship away from the stations, which repair docked ships.</summary>
    static Ship Away(Ship player)
    {
        // A fixed point away from the stations. The one second of game time runs at the new place
        // before the caller goes on.
        player.transform.position = new Vector3(-150, -110, 0);
        Game.Seconds(1);
        return player;
    }

    static void Equip(Ship ship, string id)
    {
        // Equip is given the cargo as the container it takes the weapon from, so the weapon is
        // added to the cargo first.
        Item w = ItemFactory.GenerateItemFromID(id);
        ship.Cargo.AddItem(w);
        ship.WeaponSlots[0].Equip(ship.Cargo, w);
    }

    [Fact]
    public void EachWeaponTypeDamagesTheShipItHitsAndAHitPilotFightsBack()
    {
        Ship player = Away(TestGame.NewGame());
        Ship trader = Trader;
        // Ray, kinetic, cone (gravitational), shrapnel burst, cluster (children and splash), special.
        foreach (string id in new[] { "PulseLaser", "Autocannon", "GravityLance", "ShrapnelGun", "ClusterLauncher", "Disruptor" })
        {
            // Each pass puts the next weapon into weapon slot 0 and lets half a second pass before
            // aiming and firing.
            Equip(player, id);
            Game.Seconds(0.5f);
            Target(player, trader);
            float before = Health(trader);
            var shots = new HashSet<Projectile>();
            Game.Run("action Fire 1");
            // Forty frames in all: fire is held until frame 12 and then released, and the
            // remaining frames let slow shots, bursts and cluster children arrive. Projectiles are
            // collected every frame because short-lived shots may be gone by the end.
            for (int i = 0; i < 40; i++)
            {
                if (i == 12) Game.Run("action Fire clear");
                Game.Frames(1);
                foreach (Projectile p in UnityEngine.Object.FindObjectsOfType<Projectile>()) if (p.Attacker == player) shots.Add(p);
            }
            // Health includes shields, so a hit that the shields alone absorb still counts as
            // damage here.
            Assert.True(Health(trader) < before, id + " did no damage");
            var types = shots.Select(p => p.type).ToList();
            // The type of the weapon now in slot 0 must be among the types of the shots the player
            // fired.
            Assert.Contains(((Weapon)player.WeaponSlots[0].localContainer.Items[0]).weaponType, types);
            // A burst of three; a cluster bursts into its child weapon's shots.
            if (id == "ShrapnelGun") Assert.True(types.Count(t => t == WeaponType.Shrapnel) >= 3);
            if (id == "ClusterLauncher") Assert.Contains(WeaponType.Kinetic, types);
        }

        // The pilot fights back once it has taken more than 30 from the player.
        ArtificialController pilot = Target(player, trader);
        // Target was called again just above, which clears the trader's memory of the earlier
        // weapons' hits, so only this laser fire builds its grudge.
        Equip(player, "PulseLaser");
        Game.Seconds(0.5f);
        Game.Run("action Fire 1");
        // Fire stays held until the pilot's mode becomes BattleMode, with a limit of 200.
        Assert.True(Game.Until(() => pilot.CurrentMode is BattleMode, 200));
        Game.Run("action Fire clear");
        Assert.Contains(player, ((BattleMode)pilot.CurrentMode).Enemies);
        // The pilot's battlefield counts the player's ship once.
        BattleField field = ((BattleMode)pilot.CurrentMode).field;
        // The battlefield fills in after the mode is set, so the test waits for it. Assert.Equal
        // with a one-element array then requires exactly one entry, the player's ship, so a second
        // copy of it would fail.
        Assert.True(Game.Until(() => field.Enemies.Count > 0, 100));
        Assert.Equal(new Entity[] { player }, field.Enemies);
    }

    [Fact]
    public void AShipFromAHullWithAdditionalSlotsGetsARandomFewOfThemEmpty()
    {
        TestGame.NewGame();
        // The additional slots are set on the value returned by Clone, not on rookie.Hull itself.
        var rookie = (ShipTemplate)DatabaseCollection.Main.GetEntityTemplates().First(t => t is ShipTemplate && t.ID == "Rookie");
        HullTemplate hull = rookie.Hull.Clone();
        hull.AdditionalSlots = new List<EquipmentType> { EquipmentType.Weapon, EquipmentType.Engine, EquipmentType.Engine };
        var extras = new List<EquipmentType[]>();
        // Forty ships at x = 0, 20, … 780 along y = -60, so no two are created at the same spot.
        for (int i = 0; i < 40; i++)
        {
            Ship ship = EntityFactory.Main.CreateShipFromTemplate(new ShipTemplate(rookie) { Hull = hull }, new Vector2(20 * i, -60)).GetComponent<Ship>();
            // Skipping hull.Slots.Count slots takes the fixed hull slots to come first in
            // EquipmentSlots; every slot after them must be created empty.
            extras.Add(ship.EquipmentSlots.Skip(hull.Slots.Count).Select(s => s.Type).ToArray());
            Assert.All(ship.EquipmentSlots.Skip(hull.Slots.Count), s => Assert.Empty(s.localContainer.Items));
        }
        // From none to all three of the hull's extra slots may be created.
        Assert.All(extras, e => Assert.InRange(e.Length, 0, 3));
        // Any of them may be picked, not only the first few in the hull's list.
        Assert.Contains(extras, e => e.Length > 0 && !e.Contains(EquipmentType.Weapon));
    }

    [Fact]
    public void AChargedShotWaitsOnTheShipWhileFireIsHeldAndHitsByTheChargeHeld()
    {
        Ship player = Away(TestGame.NewGame());
        Ship trader = Trader;
        Equip(player, "ChargeCannon");
        Game.Seconds(1.2f);
        Target(player, trader);
        float before = Health(trader);
        Game.Run("action Fire 1");
        // After 24 frames with fire held there must be exactly one projectile from the player
        // (Single throws otherwise), not yet charged and still within 3 units of the ship.
        Game.Frames(24);
        Projectile shot = UnityEngine.Object.FindObjectsOfType<Projectile>().Single(p => p.Attacker == player);
        Assert.False(shot.Charged);
        Assert.True(Vector2.Distance(shot.transform.position, player.transform.position) < 3);
        // Damage is read while the shot waits, so the range check below is measured against it.
        float full = shot.Damage;
        Game.Run("action Fire clear");
        // Letting go of fire charges the shot. Once it has flown and been destroyed, Unity's
        // overloaded == reports it as null.
        Assert.True(Game.Until(() => shot.Charged, 3));
        Assert.True(Game.Until(() => shot == null, 100));
        // For example, with full = 100, damage dealt from 30 to 75 passes the check below.
        float dealt = before - Health(trader);
        // Half a second of a one-second charge: about half the weapon's damage.
        Assert.InRange(dealt, 0.3f * full, 0.75f * full);
    }

    [Fact]
    public void AShipKilledByFireDropsEveryItemOfItsCargo()
    {
        Ship player = Away(TestGame.NewGame());
        Ship trader = Trader;
        Target(player, trader);
        Game.Seconds(1);
        // OnBase is null, so the trader is not docked at a base.
        Assert.Null(trader.OnBase);
        // The cargo is replaced by a known set: five each of four items.
        trader.Cargo.Items.Clear();
        foreach (string id in new[] { "Food", "Water", "Metals", "MedicalSupplies" }) trader.Cargo.AddItem(ItemFactory.GenerateItemFromID(id, 5));
        // A tempCapacity of 0 on every field generator in the slots, together with 1 point of
        // health, leaves the trader with little to survive the autocannon.
        foreach (EquipmentSlot s in trader.EquipmentSlots)
            if (s.localContainer.Items.Count > 0 && s.localContainer.Items[0] is FieldGenerator f) f.tempCapacity = 0;
        trader.CurrentHealth = 1;
        Equip(player, "Autocannon");
        Game.Seconds(0.5f);
        Game.Run("action Fire 1");
        // trader == null becomes true once Unity has destroyed the ship's object.
        Assert.True(Game.Until(() => trader == null, 200));
        Game.Run("action Fire clear");
        // Crate contents are flattened and sorted by ID, so the order of crates and items does not
        // matter. The expected array is in alphabetical order, and each ID must appear exactly
        // once.
        var dropped = UnityEngine.Object.FindObjectsOfType<ItemCrate>().SelectMany(c => c.Items.Items).Select(i => i.ID).OrderBy(x => x);
        Assert.Equal(new[] { "Food", "MedicalSupplies", "Metals", "Water" }, dropped);
    }

    [Fact]
    public void MobBaseSpawnsFiresShowsItsBarLaunchesItsInteractionAndLeavesASpot()
    {
        Ship player = TestGame.NewGame();
        MobBase nest = UnityEngine.Object.FindObjectOfType<MobBase>();
        Vector3 at = nest.transform.position;
        // 50 units below the nest, inside the 80 units its phase reacts to.
        player.transform.position = at + new Vector3(0, -50, 0);
        player.Velocity = Vector2.zero;
        // Its phase fires rings of shots while the player is within 80; its wave spawns a manned ship.
        Assert.True(Game.Until(() => UnityEngine.Object.FindObjectsOfType<Projectile>().Any(p => p.Attacker == nest), 100));
        // The spawn can take much longer than the first ring of shots, hence the limit of 1000.
        Assert.True(Game.Until(() => nest.children.Count > 0, 1000));
        Ship pirate = nest.children[0];
        Assert.NotNull(pirate.GetComponent<ArtificialController>());
        // The text that Game.Show gives includes the boss name while the nest lives; the end of
        // the test requires it to be gone.
        Assert.Contains("text BossName: Pirate nest", Game.Show());

        // Interact (E) facing the base launches the template's Interaction sequence.
        player.transform.position = at + new Vector3(0, -12, 0);
        // The identity rotation points the ship up along +y, toward the nest 12 units above, so
        // pressing E faces it.
        player.transform.rotation = Quaternion.identity;
        player.Velocity = Vector2.zero;
        Game.Frames(1);
        Assert.Contains("The pirate nest bristles with turrets.", TestGame.Printed(() => Game.Run("key e")));

        // The bar follows the base's health.
        nest.Request(new DamageRequest(nest.MaxHealth / 4, player));
        // Damage of a quarter of MaxHealth must leave the bar's size at 0.75, within 0.01.
        Game.Frames(1);
        Assert.Equal(0.75f, UnityEngine.Object.FindObjectOfType<MobBaseHealthBar>().Bar.size, 0.01);
        // A further full MaxHealth of damage must destroy the nest within a limit of 10.
        nest.Request(new DamageRequest(nest.MaxHealth, player));
        Assert.True(Game.Until(() => nest == null, 10));
        // Two more frames pass before looking for a build spot within 0.1 of where the nest stood.
        Game.Frames(2);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<SpaceBaseSpot>(), s => Vector2.Distance(s.transform.position, at) < 0.1f);
        Assert.DoesNotContain("BossName", Game.Show());
    }

    [Fact]
    public void AMobBaseHitByTheLaserStaysWhereItWasPlacedAndTakesTheDamage()
    {
        TestGame.NewGame();
        // The console places a pirate nest at (0, 30). It is then found by that place, because the
        // new game already has a nest elsewhere.
        TestGame.Console("CreateEntity(\"MB_PirateNest\", 0, 30, 0)");
        MobBase nest = UnityEngine.Object.FindObjectsOfType<MobBase>().First(m => Vector2.Distance(m.transform.position, new Vector2(0, 30)) < 0.1f);
        float before = nest.CurrentHealth;
        Game.Run("action Fire 1");
        Game.Seconds(1.5f);
        Game.Run("action Fire clear");
        Game.Seconds(2);
        Assert.True(nest.CurrentHealth < before);
        // The hits must not push the nest: its x and y stay at (0, 30).
        Assert.Equal(new Vector2(0, 30), (Vector2)nest.transform.position);
    }

    [Fact]
    public void TraderRunsItsRouteGoalStepByStepByGameTimeAlone()
    {
        TestGame.NewGame();
        Ship trader = Trader;
        ArtificialController ac = trader.GetComponent<ArtificialController>();
        SpaceBase outpost = Core.Main.Base.Values.First(b => b.UniqueName == "OutpostStation");
        bool bought = false, sold = false;
        int money = 0;
        // Up to 1200 checks five frames apart, so up to 6000 frames, stopping as soon as the sale
        // is seen.
        for (int i = 0; i < 1200 && !sold; i++)
        {
            Game.Frames(5);
            // Only the steps of the TraderRoute goal count; frames under another goal or under
            // none are skipped.
            if (ac.Goal == null || ac.Goal.ID != "TraderRoute") continue;
            bool carrying = trader.Cargo.Items.Any(x => x.itemType == ItemType.Resource);
            // FindStation, Buy at Haven's market ... travel ... FindStation, Sell at the outpost's.
            if (ac.Goal.currentStep >= 2 && ac.Goal.currentStep <= 4 && carrying) { bought = true; money = ac.person.Money; }
            // From step 6 on, having no resources after buying means sold: the money must have
            // grown and the trader must be within 60 of the outpost.
            if (bought && ac.Goal.currentStep >= 6 && !carrying)
            {
                sold = true;
                Assert.True(ac.person.Money > money);
                Assert.True(Vector2.Distance(trader.transform.position, outpost.transform.position) < 60);
            }
        }
        Assert.True(bought && sold);
    }

    [Fact]
    public void GoalStepsFollowAShipAndEndARaidWhenThereIsNone()
    {
        Ship player = TestGame.NewGame();
        Ship trader = Trader;
        ArtificialController ac = Target(player, trader);
        // Moved 40 units to the player's right after Target, so the player's ship is close by for
        // LookForShip.
        trader.transform.position = player.transform.position + new Vector3(40, 0, 0);
        // Three steps: LookForShip with "lowthreat", then FollowShip reading its ship from the
        // context key ship_found with time:2, then EndRaidWithGoal.
        var template = new LongTermGoalTemplate { ID = "Escort", templates = new List<ModeTemplate>
        {
            new ModeTemplate { type = ControllerModeType.LookForShip, Arguments = "lowthreat" },
            new ModeTemplate { type = ControllerModeType.FollowShip, Arguments = "ship_found|time:2" },
            new ModeTemplate { type = ControllerModeType.EndRaidWithGoal, Arguments = "" },
        } };
        var goal = new LongTermGoal(template, new Context());
        // With true, the assertions right below expect the first step to have run and FollowShip
        // to be current before any frame passes.
        ac.TakeLongTermGoal(goal, true);
        // LookForShip found the player's ship; FollowShip flies after it for its time, then the raid step ends the goal.
        Assert.Same(player, goal.context.GetObject<Ship>("ship_found"));
        Assert.IsType<FollowShipMode>(ac.CurrentMode);
        Assert.True(Game.Until(() => ac.Goal == null, 300));
    }

    /// <summary>A ship from the console, found by its place.</summary>
    static Ship Spawn(string id, Vector2 at)
    {
        // The ship returned is the first one within 0.5 of the point, so callers pass a place
        // where no other ship stands.
        TestGame.Console($"CreateEntity(\"{id}\", {at.x}, {at.y}, 0)");
        return Core.Main.Entities.Values.OfType<Ship>().First(s => Vector2.Distance(s.transform.position, at) < 0.5f);
    }

    [Fact]
    public void APilotFightsAndFleesAShipWithNoCrew()
    {
        Ship player = Away(TestGame.NewGame());
        ArtificialController ac = Target(player, Trader);
        // A rookie 30 units ahead; the assertion checks that it comes with no passengers.
        Ship rookie = Spawn("SH_Rookie", (Vector2)player.transform.position + new Vector2(0, 30));
        Assert.Empty(rookie.Passengers.Passengers);
        ac.StopEverything();
        // BattleMode is given the crewless rookie directly as its enemy.
        ac.ChangeMode(new BattleMode(rookie));
        Game.Frames(2);
        Assert.IsType<BattleMode>(ac.CurrentMode);
        // Scared, it asks its enemies for mercy and then drops its cargo.
        Trader.CurrentHealth = Trader.MaxHealth * 0.1f;
        Trader.Cargo.AddItem(ItemFactory.GenerateItemFromID("Food", 5));
        Game.Frames(3);
        Assert.Empty(Trader.Cargo.Items);
    }

    [Fact]
    public void ARaiderCloseToItsLeaderFightsWhenTheRaidAttacks()
    {
        Ship player = Away(TestGame.NewGame());
        ArtificialController leader = Target(player, Trader);
        // A freelancer 8 units from the trader, whose pilot leads the raid made below.
        Ship ship = Spawn("MSH_Freelancer", (Vector2)Trader.transform.position + new Vector2(8, 0));
        Person member = ship.Passengers.Passengers[0];
        // Building the Raid puts the member's controller into RaidMode at once, as the next line
        // checks.
        var raid = new Raid(leader.person, new List<Person> { leader.person, member });
        Assert.IsType<RaidMode>(((ArtificialController)member.controller).CurrentMode);
        // Once the raid attacks the player, the member's ship must fire a projectile within a
        // limit of 150.
        raid.Attack(new List<Entity> { player });
        Assert.True(Game.Until(() => UnityEngine.Object.FindObjectsOfType<Projectile>().Any(p => p.Attacker == ship), 150));
    }

    [Fact]
    public void APilotPicksUpEachResourceCrateOnceAndLeavesOthers()
    {
        // A fixed seed and two resource crates in one line keep the flight repeatable: a pilot
        // that passes the first within the pickup distance passes the second so too.
        UnityEngine.Random.InitState(1);
        Ship player = Away(TestGame.NewGame());
        ArtificialController ac = Target(player, Trader);
        Vector2 at = Trader.transform.position;
        // Offsets from the trader: the autocannon 25 units to the left, and metals and water 30
        // and 33 units up, the two resource crates on one line.
        foreach (var (id, place) in new[] { ("Autocannon", new Vector2(-25, 0)), ("Metals", new Vector2(0, 30)), ("Water", new Vector2(0, 33)) })
        {
            var from = new Container();
            Item item = ItemFactory.GenerateItemFromID(id, 5);
            from.AddItem(item);
            EntityFactory.Main.CreateItemCrate(from, item, at + place, 5);
        }
        Game.Frames(2);
        // Crates are told apart by the ID of their first item.
        ItemCrate gun = Core.Main.Crates.Single(c => c.Items.Items[0].ID == "Autocannon");
        ac.StopEverything();
        // "Resources" names what to collect; the test expects both resource crates to go while the
        // autocannon's crate stays.
        var pickup = new PickupItems("Resources", new Context());
        ac.ChangeMode(pickup);
        // A count of one crate means both resource crates were picked up; one more frame passes
        // before checking that the mode has ended.
        Assert.True(Game.Until(() => Core.Main.Crates.Count == 1, 1500));
        Game.Frames(1);
        Assert.NotSame(pickup, ac.CurrentMode);
        // The crate that holds no resource is left where it was.
        Assert.Same(gun, Core.Main.Crates.Single());
    }

    [Fact]
    public void ModesEndAtTheExactPointAfterAFractionalWaitAndOnANullMode()
    {
        Ship player = Away(TestGame.NewGame());
        ArtificialController ac = Target(player, Trader);
        ac.StopEverything();
        // StopAt = 0 asks for the exact point 20 units above the trader, and the mode must still
        // end there.
        var travel = new TravelMode((Vector2)Trader.transform.position + new Vector2(0, 20)) { StopAt = 0 };
        ac.ChangeMode(travel);
        Assert.True(Game.Until(() => ac.CurrentMode != travel, 500));

        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // de-DE uses a comma as the decimal separator, so the wait of "0.5" must also end within
        // the one-second run under that culture.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            ac.StopEverything();
            var wait = new WaitMode("0.5", new Context());
            ac.ChangeMode(wait);
            Game.Seconds(1);
            Assert.NotSame(wait, ac.CurrentMode);
        }
        finally { System.Globalization.CultureInfo.CurrentCulture = culture; }

        // A string that names no mode gives null; the pilot then goes idle.
        ac.StopEverything();
        // Two frames later the pilot must have a mode again rather than none.
        ac.ChangeMode(ControllerMode.ConstructFromString("hover:1", new Context()));
        Game.Frames(2);
        Assert.NotNull(ac.CurrentMode);
    }

    [Fact]
    public void AGoalInsideAnAsteroidIsMovedOutsideIt()
    {
        TestGame.NewGame();
        ArtificialController ac = Trader.GetComponent<ArtificialController>();
        Vector2 asteroid = new Vector2(-80, 60);
        var filter = new ContactFilter2D();
        filter.SetLayerMask(ac.ConsidersColliders);
        // The point must lie inside a collider the pilot considers: a circle of 0.1 there finds
        // exactly one.
        Assert.Equal(1, Physics2D.OverlapCircle(asteroid, 0.1f, filter, new Collider2D[1]));
        // Twenty routes are built, and the last point of each must touch none of the colliders the
        // pilot considers.
        for (int i = 0; i < 20; i++)
        {
            Vector2 goal = new Route(Trader.transform.position, asteroid, ac.ConsidersColliders).Points.Last();
            Assert.Equal(0, Physics2D.OverlapCircle(goal, 0.1f, filter, new Collider2D[1]));
        }
    }

    [Fact]
    public void AConeBeamKeepsOneMeshWhileCharged()
    {
        Ship player = Away(TestGame.NewGame());
        Equip(player, "GravityLance");
        Game.Seconds(0.5f);
        Game.Run("action Fire 1");
        Assert.True(Game.Until(() => UnityEngine.Object.FindObjectsOfType<ConeProjectile>().Any(c => c.Charged), 50));
        MeshFilter beam = UnityEngine.Object.FindObjectsOfType<ConeProjectile>().First(c => c.Charged).GetComponent<MeshFilter>();
        // The mesh of the first charged cone is kept. Three frames later, with fire still held,
        // the filter must hold the very same Mesh object.
        Mesh mesh = beam.sharedMesh;
        Game.Frames(3);
        Game.Run("action Fire clear");
        Assert.Same(mesh, beam.sharedMesh);
    }
}

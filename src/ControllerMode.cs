/*
 * Builds and runs the modes an artificial controller switches between. Two factories turn either a
 * template's type or a "name:arguments" string into a mode, Initialize binds the controller, and
 * End kills the mode and reports its status only while it is the controller's current mode. Modes
 * hand results to each other through a shared Context under string keys: FindStation stores
 * "station_found" for BuyMode to read, and FindShipMode stores "ship_found". Several modes do all
 * their work in Initialize and end at once, while FollowShipMode and HeistMode drive a nested
 * TravelMode or BattleMode from their own UpdateMode.
 */
using System.Collections.Generic;
using UnityEngine;
using MoonSharp.Interpreter;
[MoonSharpUserData]
[System.Serializable]
public class ControllerMode
{
    /// <summary>
    /// Set by Initialize; ShipInControl, End and RequestVision all dereference it, so Initialize
    /// must run before them.
    /// </summary>
    public ArtificialController MainController;


    /// <summary>
    /// Empty hook that End calls before the controller is told the mode finished, so an override
    /// can clean up first.
    /// </summary>
    public virtual void Kill()
    {
    }

    /// <summary>
    /// Null when the controller has no ship, and also when its host entity is not a Ship, because
    /// the cast uses "as".
    /// </summary>
    public Ship ShipInControl
    {
        get
        {
            if (MainController.CheckIfShipped())
            {
                return MainController.person.Container.HostEntity as Ship;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Maps the template's enum to a mode and passes temp.Arguments on; IdleMode gets no context.
    /// FollowShip can be built only here, and NextGoalMode only from a string.
    /// </summary>
    public static ControllerMode ConstructFromTemplate(ModeTemplate temp, Context context)
    {
        switch (temp.type)
        {
            case ControllerModeType.Battle:
                return new BattleMode(temp.Arguments, context);
            case ControllerModeType.Idle:
                return new IdleMode(temp.Arguments);
            case ControllerModeType.Travel:
                return new TravelMode(temp.Arguments, context);
            case ControllerModeType.FindStation:
                return new FindStation(temp.Arguments, context);
            case ControllerModeType.Buy:
                return new BuyMode(temp.Arguments, context);
            case ControllerModeType.Sell:
                return new SellMode(temp.Arguments, context);
            case ControllerModeType.LookForShip:
                return new FindShipMode(temp.Arguments, context);
            case ControllerModeType.PickUpCrate:
                return new PickupItems(temp.Arguments, context);
            case ControllerModeType.Heist:
                return new HeistMode(temp.Arguments, context);
            case ControllerModeType.WanderAndSearch:
                return new WanderAndSearchMode(temp.Arguments, context);
            case ControllerModeType.PickPointInRegion:
                return new PickPointInRegionMode(temp.Arguments, context);
            case ControllerModeType.Spawn:
                return new SpawnMode(temp.Arguments, context);
            case ControllerModeType.WaitForTime:
                return new WaitMode(temp.Arguments, context);
            case ControllerModeType.Replica:
                return new ReplicaMode(temp.Arguments, context);
            case ControllerModeType.EndRaidWithGoal:
                return new EndRaidWithGoal(temp.Arguments, context);
            case ControllerModeType.Patrol:
                return new PatrolMode(temp.Arguments, context);
            case ControllerModeType.PickPointAround:
                return new PickPointAround(temp.Arguments, context);
            case ControllerModeType.FollowShip:
                return new FollowShipMode(temp.Arguments, context);
            default:
                // Unknown types give null, so callers must check the result.
                return null;
        }
    }

    public static ControllerMode ConstructFromString(string s, Context context)
    {
        // Text before the first colon selects the mode, and the text after it is passed on. Any
        // input except "nextgoal" needs a colon, or parts[1] throws.
        string[] parts = s.Split(':');
        // Only parts[1] is passed on, so for "travel:a:b" TravelMode receives "a" and the text
        // after the second colon is dropped.
        switch (parts[0])
        {
            case "battle":
                return new BattleMode(parts[1], context);
            case "idle":
                return new IdleMode(parts[1]);
            case "travel":
                return new TravelMode(parts[1], context);
            case "findstation":
                return new FindStation(parts[1], context);
            case "buy":
                return new BuyMode(parts[1], context);
            case "sell":
                return new SellMode(parts[1], context);
            case "lookforship":
                return new FindShipMode(parts[1], context);
            case "nextgoal":
                // Any argument after "nextgoal:" is ignored.
                return new NextGoalMode();
            case "pickupitems":
                return new PickupItems(parts[1], context);
            case "heist":
                return new HeistMode(parts[1], context);
            case "wanderandsearch":
                return new WanderAndSearchMode(parts[1], context);
            case "pickpointinregion":
                return new PickPointInRegionMode(parts[1], context);
            case "pickpointaround":
                return new PickPointAround(parts[1], context);
            case "spawn":
                return new SpawnMode(parts[1], context);
            case "waitfortime":
                return new WaitMode(parts[1], context);
            case "replica":
                return new ReplicaMode(parts[1], context);
            case "endraidwithgoal":
                return new EndRaidWithGoal(parts[1], context);
            case "patrol":
                return new PatrolMode(parts[1], context);
            default:
                // Unknown names give null.
                return null;
        }
    }

    /// <summary>
    /// Overrides call this first so that MainController is set before they use it.
    /// </summary>
    public virtual void Initialize(ArtificialController Controller)
    {
        MainController = Controller;
    }


    /// <summary>
    /// The base End does nothing on a mode that is not the controller's current one, so a nested
    /// mode's base End neither kills it nor finishes the outer mode.
    /// </summary>
    public virtual void End(GoalCompletionStatus status)
    {
        if (MainController.CurrentMode == this)
        {
            Kill();
            MainController.OnModeFinished(status);
        }
    }

    /// <summary>
    /// Filled either by RequestVision pulling from the controller or by SendVision pushing a list
    /// in; whichever runs last wins.
    /// </summary>
    public List<Entity> entsSeen = new List<Entity>();

    public void RequestVision()
    {
        entsSeen = MainController.GetVision();
    }

    public virtual void UpdateControls()
    {

    }
    public virtual void UpdateMode(float time)
    {

 
    }

    public void SendVision(List<Entity> entitiesSeen)
    {
        entsSeen = entitiesSeen;
    }

}

[MoonSharpUserData]
public class EndRaidWithGoal : ControllerMode
{
    /// <summary>
    /// pars is the long-term goal text for the raid members; an empty string means nobody gets a
    /// new goal.
    /// </summary>
    public EndRaidWithGoal(string pars, Context cont)
    {
        Args = pars;
        context = cont;
    }
    private string Args;
    private Context context;

    /// <summary>
    /// All the work happens here and the mode ends in the same call.
    /// </summary>
    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);

        // The raid roster is copied before Disband so the members can still be given new goals
        // afterwards.
        Person[] people = new Person[0];
        // Without a raid the roster stays empty, so no goals are handed out, but the mode still
        // completes.
        if (controller.person.CurrentRaid != null)
        {
            people = new Person[controller.person.CurrentRaid.people.Count];
            controller.person.CurrentRaid.people.CopyTo(people);
            UIMap.Main.RemoveMarker(controller.person.CurrentRaid.Leader.Container.HostEntity.transform);
            controller.person.CurrentRaid.Disband();
        }
       
        if (Args != "")
        {
            foreach (Person person in people)
            {
               // Only AI-controlled members get a goal, and each gets its own LongTermGoal built
               // from the same text and the shared context.
               if (person.controller is ArtificialController)
                {
                    LongTermGoal goal = new LongTermGoal(Args, context);
                    (person.controller as ArtificialController).TakeLongTermGoal(goal, false);
                }
            }
        }

        End(GoalCompletionStatus.Completed);
    }
}

[MoonSharpUserData]
public class FindShipMode : ControllerMode
{
    /// <summary>
    /// Each '|'-separated token is a search criterion; only "lowthreat" is acted on and other
    /// tokens are ignored.
    /// </summary>
    public FindShipMode(string args, Context cont)
    {
        Args = args.Split('|');
        context = cont;
    }
    private string[] Args;
    private Context context;

    public override void Kill()
    {
        base.Kill();
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        List<Person> People = MainController.GetPeopleAround(60);
        foreach (string s in Args)
        {
            if (s == "lowthreat")
            {
                // The starting value of 10000 means a ship with a threat at or above 10000 is
                // never picked. With threats 30, 12 and 50 the loop keeps 12.
                float lowestThreat = 10000;
                Ship lowestThreatShip = null;
                if (People.Count > 0)
                {
                    foreach (Person person in People)
                    {
                        if (person.Container == null)
                            continue;
                        if (person.Container.HostEntity == null)
                            continue;
                        if (person.Container.HostEntity is Ship == false)
                            continue;
                        // A ship replaces the current pick only when its threat is strictly lower,
                        // so on a tie the first ship found is kept.
                        if (lowestThreat <= (person.Container.HostEntity as Ship).GetThreat())
                            continue;
                        lowestThreatShip = person.Container.HostEntity as Ship;
                        lowestThreat = (person.Container.HostEntity as Ship).GetThreat();
                    }
                }
                // When no token is "lowthreat", Initialize returns without calling End.
                if (lowestThreatShip != null)
                {
                    context.SetObject("ship_found", lowestThreatShip);
                    End(GoalCompletionStatus.Completed);
                }
                else
                {
                    End(GoalCompletionStatus.Failed);
                }
            }
        }
    }

    public override void End(GoalCompletionStatus status)
    {
        base.End(status);
    }
}

[MoonSharpUserData]
public class FindStation : ControllerMode
{
    //Имя станции
    public string LookFor;
    //Контейнер
    public Context context;
    /// <summary>
    /// station selects the search: "random" picks any base, a value containing "mob_" searches mob
    /// bases by tag, and anything else picks the base nearest to the controller.
    /// </summary>
    public FindStation(string station, Context cont)
    {
        LookFor = station;
      context = cont;
    }


    public override void Initialize(ArtificialController controller)
    {
        Entity station = null;
        base.Initialize(controller);


        //Случайная
        if (LookFor == "random")
        {
            List<SpaceBase> spaceBases = new List<SpaceBase>(Core.Main.Base.Values);

            if (spaceBases.Count > 0)
            {
                // The upper bound uses Base.Values.Count, which equals the list's count because
                // the list was just copied from those values.
                station = spaceBases[UnityEngine.Random.Range(0, Core.Main.Base.Values.Count)];
            }
            else
            {
                station = null;
            }
        }
        else if (LookFor.Contains("mob_"))
        {
            List<MobBase> mobs = new List<MobBase>();
            // Substring(4) drops the first four characters, so "mob_pirates" searches for the tag
            // "pirates".
            Debug.Log($"Looking for mobbase with tag {LookFor.Substring(4)}");
            foreach (Entity entity in Core.Main.Entities.Values)
            {
                if (entity is MobBase && ((entity as MobBase)).Tags.Contains(LookFor.Substring(4)))
                {
                    mobs.Add(entity as MobBase);
                }
            }
            // With no matching mob base, station stays null.
            if (mobs.Count > 0)
            {
                station = mobs[UnityEngine.Random.Range(0, mobs.Count)];
            }
        }
        else
        {
            //Иначе - проверка всех станций
            foreach (SpaceBase bs in Core.Main.Base.Values)
            {
                // The first base seeds the search. Because "random" was handled above, Compare
                // here always compares distances: with bases 40, 25 and 60 units away it ends on
                // the one at 25.
                if (station == null)
                {
                    station = bs;
                    continue;
                }
                if (Compare(bs, station, LookFor))
                {
                    station = bs;
                }
            }
        }

        // station can be null here (no bases, or no matching mob base), yet the mode still reports
        // Completed, and BuyMode checks for null.
        context.SetObject("station_found", station);
        End(GoalCompletionStatus.Completed);
    }

    /// <summary>
    /// Returns true for every input.
    /// </summary>
    public bool CheckReason(SpaceBase bs, string cond)
    {
        return true;
    }

    /// <summary>
    /// True when bs1 is strictly closer to the controller than bs2, so at equal distances the
    /// earlier base is kept. With "random", the integer Range(0, 2) yields 0 or 1, a coin flip.
    /// </summary>
    public bool Compare(Entity bs1, Entity bs2, string par)
    {
        if (par == "random")
        {
            return System.Convert.ToBoolean(UnityEngine.Random.Range(0, 2));
        }
        if (Vector3.Distance(MainController.transform.position, bs1.transform.position) < Vector3.Distance(MainController.transform.position, bs2.transform.position))
        {
            return true;
        }

        return false;
    }
}


/// <summary>
/// pars has the form "shipKey|time:seconds". The ship is looked up in the context under shipKey,
/// and an inner TravelMode is built from the same key.
/// </summary>
public class FollowShipMode : ControllerMode
{
    TravelMode mode;
    Ship ship;
    float TimeLeft = 100;
    /// <summary>
    /// This new Context is replaced by the one passed to the constructor.
    /// </summary>
    Context context = new Context();
    public FollowShipMode(string pars, Context cont)
    {
        string[] s = pars.Split('|');
        // Only the second token is checked for "time:". Parsing is culture-invariant, so
        // "time:12.5" gives 12.5 in any locale, and a malformed number throws.
        if (s.Length > 1 && s[1].StartsWith("time:", System.StringComparison.InvariantCulture))
        {
            TimeLeft = float.Parse(s[1].Split(':')[1], System.Globalization.CultureInfo.InvariantCulture);
        }
        context = cont;
        ship = cont.GetObject<Ship>(s[0]);
        mode = new TravelMode(s[0], context);
        mode.StopAt = 0;
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        // The inner travel mode shares this controller but is never the current mode.
        mode.Initialize(controller);
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        // Travel updates only when the ship is there and farther than 5 units away; the timer keeps
        // running either way.
        if (ship != null && Vector3.Distance(MainController.transform.position, ship.transform.position) > 5)
        {
            // Aim is reset to the ship's current position on each update, so the travel follows a
            // moving ship.
            mode.Aim = ship.transform.position;
            mode.UpdateMode(time);
        }
        TimeLeft -= time;
        // The mode ends as Completed once the timer runs out, whether or not the ship was reached.
        // At 0.5 per update, 100 seconds end on the 201st update, when TimeLeft first drops below
        // zero (at -0.5).
        if (TimeLeft < 0)
        {
            End(GoalCompletionStatus.Completed);
        }
    }
}

public class HeistMode : ControllerMode
{
    //Режим атаки, чтобы очистить подход
    public BattleMode battle;
    //Режим движения к контейнеру
    public TravelMode lcTrvl;
    //Контекст
    public Context cont;
    //Параметры битвы
    string battlePars;
    Context battleContex;
    public bool FoundItems;
    public ItemCrate CrateFound;
    //Нужная сумма товара
    public int Amount = 100;
    //Список целей
    public List<Entity> Target = new List<Entity>();
    /// <summary>
    /// The text before the first '#' is split on '|', and each key that resolves to an Entity in
    /// the context becomes a target. The full pars string is kept for the BattleMode.
    /// </summary>
    public HeistMode(string pars, Context context)
    {
        cont = context;
        string[] sections = pars.Split('#');
        string[] parameters = sections[0].Split('|');

        foreach (string str in parameters)
        {
            Entity target = context.GetObject<Entity>(str);
            if (target != null)
            {
                Target.Add(target);
            }
        }
        battleContex = context;
  
        battlePars = pars;
        // Puts Amount (100) into the shared context under "amount" at construction.
        cont.SetObject("amount", Amount);
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        // The BattleMode is built here rather than in the constructor, and askedForHelp is set
        // before it is initialized.
        battle = new BattleMode(battlePars, battleContex);
        //Инициализировать задачу на зачистку
        battle.askedForHelp = true;
        battle.Initialize(controller);
    }
    //Иди к контейнеру, объявленному в этом режиме (если мы его знаем)
    //Если контейнера нет, сообщить об этом
    public void GoToCrate(float time)
    {
        //Если контейнер есть
        if (CrateFound != null)
        {
            // The travel mode is created once, with the crate's position as it is at that moment,
            // so later moves of the crate are not tracked.
            if (lcTrvl == null)
            {//Если движения к контейнеру не запущено - запустить
                cont.SetObject("crate", CrateFound.transform.position);
                lcTrvl = new TravelMode("crate", cont);
            }
            //Иначе - обновить движение
            lcTrvl.UpdateMode(time);
            return;
        }
        //Нет контейнера - сообщить
        FoundItems = false;
        return;

    }

    /// <summary>
    /// Sets FoundItems to true when any crate lies within 100 of the controller, and to false
    /// otherwise.
    /// </summary>
    public void CheckItemsAround()
    {
        if (Core.Main.GetCratesInRadius
            (MainController.transform.position, 100).Count > 0)
        {
            FoundItems = true;
            return;
        }
        FoundItems = false;
    }
    /// <summary>
    /// End does not return from this method, so after a Failed or Completed call the rest still
    /// runs in the same update, including a battle step.
    /// </summary>
    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        CheckItemsAround();

        // Only the first target is checked. If it has been destroyed (Unity's null comparison),
        // the mode completes; if it is more than 100 away it fails; with no targets at all it
        // fails.
        if (Target.Count > 0)
        {
            if (Target[0] != null)
            {
                if (Vector3.Distance(Target[0].transform.position, MainController.transform.position) > 100)
                {
                    End(GoalCompletionStatus.Failed);
                }
            }
            else
            {
                End(GoalCompletionStatus.Completed);
            }
        }
        else
        {
            End(GoalCompletionStatus.Failed);
        }

        if (FoundItems == false)
        {
            // battle is null until Initialize runs, and then Initialize is called here to build
            // it; the controller is copied into the battle on every update.
            if (battle != null)
            {
                battle.MainController = MainController;
                battle.UpdateMode(time);
            }
            else if (MainController != null)
            {
                Initialize(MainController);
            }
        }
        else
        {
            // Finding crates clears the battle's enemy list before completing.
            battle.Enemies.Clear();
            End(GoalCompletionStatus.Completed);
        }

    }
}
/// <summary>
/// Only an ItemToBuy of "resources" shops; any other value completes at once.
/// </summary>
[MoonSharpUserData]
public class BuyMode : ControllerMode
{
    public BuyMode(string s, Context cont)
    {
        ItemToBuy = s;
        context = cont;
    }


    string ItemToBuy;
    Context context;

    public void Shop(SpaceBaseModule shop)
    {

        // Buys one random item in a quantity of 20 to 29 (the integer Range excludes 30) into the
        // host ship's cargo, then makes two more tries, each about 30% likely, to buy a single
        // unit of a random item.
        ResourceShopFunctionality script = shop.GetComponent<ResourceShopFunctionality>();
        script.RefreshShop();
        if (script.Items.Count > 0)
            script.BuyItem(script.Items[Random.Range(0, script.Items.Count)], ((Ship)MainController.person.Container.HostEntity).Cargo, MainController.person, Random.Range(20, 30));
        if (script.Items.Count > 0)
        {
            for (int i = 0; i < 2; i++)
            {
                if (Random.Range(0f, 1f) > 0.7f)
                {
                    script.BuyItem(script.Items[Random.Range(0, script.Items.Count)], ((Ship)MainController.person.Container.HostEntity).Cargo, MainController.person, 1);
                }
            }
        }
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        if (ItemToBuy == "resources")
        {
            // Reads the station stored by FindStation, which may be null.
            SpaceBase space = context.GetObject<SpaceBase>("station_found");
            if (space != null)
            {
                foreach (SpaceBaseModule module in space.Modules)
                {
                    // Only the first Market module is used.
                    if (module.Type == SpaceBaseModuleType.Market)
                    {
                        Shop(module);
                        break;
                    }
                }
            }
        }
        // Completes whether or not anything was bought.
        End(GoalCompletionStatus.Completed);
    }
}

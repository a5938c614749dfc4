/*
 * Exposes game operations to MoonSharp Lua scripts: LoadStandardFunctionsIntoScript binds each
 * static method below into a script's globals under a name, cast to a Func delegate so the
 * interpreter can convert arguments and results. The methods reach shared game state through
 * singletons such as Core.Main, PlayerController.Main and DatabaseCollection.Main, so those must
 * exist when a script calls them. Many bool results are fixed constants; IsQuestTaken,
 * IsQuestCompleted and InvestIntoIndustry are the ones that report a condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MoonSharp.Interpreter;
using UnityEngine;

public static class LuaFunctions
{
    /// <summary>
    /// Must run on a Script before its Lua code calls any of these names. Each cast fixes the
    /// parameter and return types MoonSharp converts Lua values into, so changing a method's
    /// signature means changing its cast here too.
    /// </summary>
    public static void LoadStandardFunctionsIntoScript(Script scr)
    {
        scr.Globals["GetRandomPointAroundVector"] = (Func<Vector2, float, Vector2>)GetRandomPointAroundVector;
        scr.Globals["GetSpaceBasesAround"] = (Func<Vector2, float, List<SpaceBase>>)GetSpaceBasesAround;
        scr.Globals["GetSpaceBasesAroundEntity"] = (Func<Entity, float, List<Vector3>>)GetSpaceBasesAroundEntity;
        scr.Globals["AddQuest"] = (Func<string, Quest>)AddQuest;
        scr.Globals["StartAbstractDialog"] = (Func<string, string, bool>)StartAbstractDialog;
        scr.Globals["Destroy"] = (Func<GameObject,bool>)Destroy;
        scr.Globals["IsQuestTaken"] = (Func<string, bool>)IsQuestTaken;
        scr.Globals["CompleteQuest"] = (Func<string, bool>)CompleteQuest;
        scr.Globals["CompleteQuestObjective"] = (Func<string, bool>)CompleteQuestObjective;
        scr.Globals["IsQuestCompleted"] = (Func<string, bool>)IsQuestCompleted;
        scr.Globals["SetQuestTarget"] = (Func<string, Entity, bool>)SetQuestTarget;
        scr.Globals["SetQuestTaker"] = (Func<string, Entity, bool>)SetQuestTaker;
        scr.Globals["StartSequenceWithDelay"] = (Func<string, float, bool>)StartSequenceWithDelay;
        scr.Globals["CreateEntity"] = (Func<string, float, float, float, Entity>)CreateEntity;
        scr.Globals["GetWithInflation"] = (Func< int, int>)GetWithInflation;
        scr.Globals["InvestIntoResearch"] = (Func< string, int, bool>)InvestIntoResearch;
        scr.Globals["InvestIntoIndustry"] = (Func< string, int, bool>)InvestIntoIndustry;
        scr.Globals["StartAdventure"] = (Func< string, bool>)StartAdventure;
        scr.Globals["ClearFloatingText"] = (Func< bool>)ClearFloatingText;
        scr.Globals["ShowFloatingText"] = (Func< string, float,float,  bool>)ShowFloatingText;
        scr.Globals["GiveItem"] = (Func< string, bool>)GiveItem;
        scr.Globals["GetPlayerPosition"] = (Func< Vector2>)GetPlayerPosition;
        scr.Globals["FindEntityByID"] = (Func< string, Entity>)FindEntityByID;
        scr.Globals["LaunchEvent"] = (Func< string, bool>)LaunchEvent;
        scr.Globals["CreateExplosion"] = (Func< Vector2, bool>)CreateExplosion;
        scr.Globals["ChangeBlackScreenState"] = (Func< float, float, bool>)ChangeBlackScreenState; //Черный задник! Второй аргумент это время.
        scr.Globals["Print"] = (Func< object, string>)Print;
    }

    public static Vector2 GetRandomPointAroundVector(Vector2 vec, float radius)
    {
        // insideUnitCircle gives a point within radius 1, so scaling by radius and adding vec
        // gives a point in a disc of that radius around vec; for example, vec (10,0) and radius 2
        // give an x between 8 and 12.
        return UnityEngine.Random.insideUnitCircle * radius + vec;
    }


    /// <summary>
    /// Uses a strict distance test, so a base exactly radius away is left out.
    /// </summary>
    public static List< SpaceBase> GetSpaceBasesAround(Vector2 point, float radius)
    {
        List<SpaceBase> bases = new List<SpaceBase>();
        foreach(SpaceBase item in Core.Main.Base.Values)
        {
            // The Vector3 transform position converts implicitly to Vector2 here, so z plays no
            // part in the distance.
            if(Vector2.Distance(item.transform.position, point) < radius)
            {
                bases.Add(item);
            }
        }
        return bases;
    }

    /// <summary>
    /// Runs the same scan as GetSpaceBasesAround, centred on the entity's position, but returns the
    /// bases' Vector3 positions instead of the bases; z is dropped only for the distance test, not
    /// in the returned points.
    /// </summary>
    public static List<Vector3> GetSpaceBasesAroundEntity(Entity entity, float radius)
    {
        List<Vector3> positions = new List<Vector3>();
        foreach (SpaceBase item in Core.Main.Base.Values)
        {
            if (Vector2.Distance(item.transform.position, entity.transform.position) < radius)
            {
                positions.Add(item.transform.position);
            }
        }
        return positions;
    }

    static public Quest AddQuest(string q)
    {
        return Core.Main.AddQuest(q);
    }
    static public bool StartAbstractDialog(string person, string node)
    {
        // Builds a fresh Person from the template whose ToString equals the link. The player's
        // person then reacts to the first entry, for that person, of the tree whose ID matches
        // node.
        Person target = new Person(DatabaseCollection.Main.peopleTemplates.GetPersonFromLink(person));
        PlayerController.Main.person.React(DatabaseCollection.Main.treeBase.GetNodeFromID(node).GetFirst(target));

        return true;
    }

    static public string Print(object obj)
    {
        // Logs with a fixed prefix and also hands the same text back to the calling script.
        UnityEngine.Debug.Log("Sequence LUA:::" + obj.ToString());
        return obj.ToString();
    }

    static public bool Destroy(GameObject obj)
    {
        // Unity defers the destruction until after the current update loop, so the object is still
        // reachable for the rest of this frame.
        UnityEngine.Object.Destroy(obj.gameObject);
        return true;
    }

    static public bool IsQuestTaken(string quest)
    {
        // A quest the player does not hold counts as not taken.
        if (PlayerController.Main.GetById(quest) == null)
        {
            return false;
        }
        return (PlayerController.Main.GetById(quest).state == QuestState.Taken);
    }
    static public bool IsQuestCompleted(string quest)
    {
        if (PlayerController.Main.GetById(quest) == null)
        {
            return false;
        }
        // Only the Rewarded state counts here, not QuestState.Completed, which
        // CompleteQuestObjective sets. A quest whose objective is done therefore still reports
        // false until it is rewarded.
        return (PlayerController.Main.GetById(quest).state == QuestState.Rewarded);
    }
    static public bool CompleteQuest(string quest)
    {
        // An unknown quest ID is ignored and the call still returns true.
        Quest q = PlayerController.Main.GetById(quest);
        if (q != null)
        {
            q.OnQuestCompletion(false);

        }
        return true;
    }

    public static Entity FindEntity(string ID)
    {
        // Indexes Core.Main.Entities by key instead of scanning names like the two methods below.
        return Core.Main.Entities[ID];
    }

    /// <summary>
    /// Returns the first entity whose UniqueName contains ID as a substring, so 'ship' matches both
    /// 'ship_1' and 'pirate_ship', and with several matches the result follows the enumeration
    /// order of Entities. This looser form is the one bound to Lua as FindEntityByID.
    /// </summary>
    public static Entity FindEntityByID(string ID)
    {
        foreach(Entity item in Core.Main.Entities.Values)
        {
            if (item.UniqueName.Contains(ID))
                return item;
        }
        return null;
    }

    /// <summary>
    /// Exact-name counterpart of FindEntityByID; it is not bound to Lua.
    /// </summary>
    public static Entity FindEntityByExactID(string ID)
    {
        foreach (Entity item in Core.Main.Entities.Values)
        {
            if (item.UniqueName == ID)
                return item;
        }
        return null;
    }


    static public bool SetQuestTarget(string quest, Entity target)
    {
        Quest q = PlayerController.Main.GetById(quest);
        if (q != null)
        {
            q.ObjectForAction = target;
        }

        // The indicator is refreshed even when the quest was not found.
        CurrentQuestIndicator.Main.UpdateIndicator();
        return true;
    }

    static public bool SetQuestTaker(string quest, Entity target)
    {
        Quest q = PlayerController.Main.GetById(quest);
        if (q != null)
        {
            // The 'as' cast leaves Taker null, instead of throwing, when the entity is not a
            // SpaceBase.
            q.Taker = target as SpaceBase;
        }
        CurrentQuestIndicator.Main.UpdateIndicator();
        return true;
    }
    static public bool CompleteQuestObjective(string quest)
    {
        Quest q = PlayerController.Main.GetById(quest);
        if (q != null)
        {
            // Marks only the objective as done; the Rewarded state that IsQuestCompleted tests is
            // set elsewhere.
            q.state = QuestState.Completed;
        }
        CurrentQuestIndicator.Main.UpdateIndicator();
        return true;
    }

    static public bool StartSequenceWithDelay(string sequence, float delay)
    {
        // A fresh Context absorbs the player's personal context, so the sequence works on its own
        // copy of those values.
        Context cont = new Context();
        if (PlayerController.Main.person.PersonalContext != null)
        {
            cont.AbsorbContext(PlayerController.Main.person.PersonalContext);
        }
        Sequence seq;
        // A 'dyn:' prefix selects a dynamic sequence, and its four characters are stripped first,
        // so 'dyn:abc' passes 'abc'. Any other string is looked up as a sequence ID.
        if (sequence.StartsWith("dyn:"))
        {
            seq = SequenceFactory.DynamicSequence(sequence.Substring(4),cont,PlayerController.Main.person);
        }
        else
        {
            seq = SequenceFactory.GetSequenceByID(sequence, cont, PlayerController.Main.person);
        }

        // The sequence is built now but its Launch runs through a non-repeating timer on the first
        // FixedUpdate after delay has run out while the game is unpaused.
        TimerLauncher.Main.LaunchTimer(seq.Launch, delay);
        return true;
    }

    static public Entity CreateEntity(string ID, float x, float y, float rotation)
    {
       return EntityFactory.Main.GetFromString(ID, new Vector2(x, y), rotation).GetComponent<Entity>();
    }

    static public int GetWithInflation(int num)
    {
        // Scales by the inflation factor and truncates toward zero; for example, inflation 1.25
        // and num 10 give 12.
        return (int)(Economics.Main.Inflation * num);
    }

    static public bool InvestIntoResearch(string Project, int num)
    {
        // Research progress is num divided by 50, so investing 500 adds 10; the full num is then
        // deducted from the player's money.
        TechProgress.Main.AddResearch(Project, num / 50f);
        PlayerController.Main.person.Money -= num;
        return true;
    }
    static public bool InvestIntoIndustry(string sb, int num)
    {
        // Only a known base key is funded: the amount goes to that base's current project and is
        // deducted from the player. An unknown key changes nothing and returns false.
        if (Core.Main.Base.Keys.Contains(sb)) {
            Core.Main.Base[sb].CurrentProject.CurrentMoney += num;
            PlayerController.Main.person.Money -= num;
            return true;
        }
        return false;
    }

    static public bool StartAdventure(string adv)
    {
        AdventurePlayer.Main.StartAdventure(adv);
        // Returns false whatever the adventure does.
        return false;
    }
    static public bool ShowFloatingText(string text, float fadein, float offsetY)
    {
        // The Lua order is (text, fadein, offsetY), but ShowText receives offsetY before fadein.
        OnScreenText.instance.ShowText(text, offsetY, fadein);

        return true;
    }
    static public bool ClearFloatingText()
    {
        OnScreenText.instance.ClearText();

        return true;
    }

    static public bool GiveItem(string item)
    {
        // Generates a single item and adds it to the cargo of the ship hosting the player's
        // person; the 'as Ship' cast gives null when the host is some other entity type.
        Item i = ItemFactory.GenerateItemFromID(item, 1);
        (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.AddItem(i);
        return true;
    }
    static public bool ChangeBlackScreenState(float alpha, float time)
    {
        Debug.Log("Changing blackScreen State :" + alpha + "  " + time);
        BlackScreen.instance.ChangeState(alpha, time);
        return true;
    }
    static public bool LaunchEvent(string ID)
    {
        EventTemplate template = DatabaseCollection.Main.eventBase.GetByID(ID);
        // The station nearest the player's host entity is passed as both station arguments of
        // GenerateEvent.
        SpaceBase sb = Core.Main.FindClosestStation(PlayerController.Main.person.Container.HostEntity.transform.position);
        EventFactory.Main.GenerateEvent(template, sb, sb);

        return true;
    }

    static public Vector2 GetPlayerPosition()
    {
        // The host's Vector3 position converts implicitly to Vector2, dropping z.
        return PlayerController.Main.person.Container.HostEntity.transform.position;
    }

    static public bool CreateExplosion(Vector2 pos)
    {
        Core.Main.CreateExplosion(pos, 1f, null);
        return true;
    }
}

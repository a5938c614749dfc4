/*
 * Models the people of the game world and their templates. A Person holds identity, money,
 * pipe-separated tags, a memory of info pieces and five personality scores; it passes dialogue
 * decisions to its controller, or picks the first available option when it has none. The
 * personality scores turn an incoming emotional vector into a reweighted one, and preference
 * scores are dot products of that vector with a reaction option, optionally shifted by memory or
 * tags. Several methods build graphs of DecisionNodes, attach "dyn:" script strings to options and
 * start them on the player's controller. PersonContainer groups people on a host entity and saves
 * or loads them as a list file of per-person JSON files, while PersonTemplate copies to and from
 * PersonRepresentation by matching field names and types.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using System.Linq;

[MoonSharp.Interpreter.MoonSharpUserData]
public class Person : Requestable
{
    /// <summary>
    /// Template ID copied from PersonTemplate; UniqueID is this value with Counter appended.
    /// </summary>
    public string ID;
    public string Name;
    public string Portrait;
    public Race race;
    public Controller controller;
    public PersonContainer Container;
    public List<PersonalTraits> Traits = new List<PersonalTraits>();
    public InfoMemory Memory = new InfoMemory();
    public Context PersonalContext = new Context();

    /// <summary>
    /// Static and shared by every Person, and both non-file constructors increment it. JsonUtility
    /// does not serialise static fields, so it is never part of a saved person.
    /// </summary>
    static public int Counter = 0;
    /// <summary>
    /// Used as the file-name stem in SaveToFile and returned by ToString.
    /// </summary>
    public string UniqueID;

    public int Money;
    public string IdleMode;
    /// <summary>
    /// Pipe-separated list; for example, "pirate|merchant" makes CheckTag("merchant") true.
    /// </summary>
    public string Tags;
    public string OnChat;
    public string OnAttacked;
    public string OnRaid;
    public string OnFightNoticed;
    /// <summary>
    /// The On* strings are decision-tree IDs looked up in treeBase; the notice handlers below skip
    /// a null or empty ID.
    /// </summary>
    public string OnCryForHelp;
    public string OnLootNoticed;
    public string OnMonsterNearby;
    public string OnPersonNoticed;

    /// <summary>
    /// Drawn from the template ranges and used as weights in GetEmotionalVectorThrough.
    /// </summary>
    public float Neurotism = 0;
    public float Extraversion = 0;
    public float Openness = 0;
    public float Agreeableness = 0;
    public float Consientiousness = 0;

    public Raid CurrentRaid;

    /// <summary>
    /// Refreshed from the controller just before serialisation, so controller state travels inside
    /// the person's JSON.
    /// </summary>
    public string ControllerData;
    /// <summary>
    /// "def" is a sentinel for Core.DataPath. The returned path omits DataPath so a container list
    /// stays relative; for example, parent "shippcontainer0/" and UniqueID "guard4" give
    /// "shippcontainer0/guard4.person_inst".
    /// </summary>
    public string SaveToFile(string parent, string DataPath = "def")
    {
        if (DataPath == "def") {
            DataPath = Core.DataPath;
        }
        if (controller != null) {
                ControllerData = controller.GetFileContent();
        }
        System.IO.File.WriteAllText(DataPath + parent + UniqueID + ".person_inst", JsonUtility.ToJson(this, true));
        return parent + UniqueID + ".person_inst";
    }
    /// <summary>
    /// Overwrites the fields from JSON after the field initialisers have run, so UniqueID comes
    /// from the file and Counter is not touched; PersonContainer.LoadFromFile sets Container
    /// afterwards.
    /// </summary>
    public Person(string path, string DataPath = "def")
    {
        if (DataPath == "def") {
            DataPath = Core.DataPath;
        }
        JsonUtility.FromJsonOverwrite(System.IO.File.ReadAllText(DataPath + path), this);
    }
    /// <summary>
    /// Without a controller it takes option 0, so at least one option must be available.
    /// </summary>
    public void React(DecisionNode node)
    {
        if (controller != null) controller.React(node);
        else node.GetAvailableOptions(this)[0].Choose(this,node.asker,node.context);
    }
    public bool CheckTag(string s)
    {
        foreach (string t in Tags.Split('|')) {
            if (t == s) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Counter is incremented twice before UniqueID is built; starting from 0, a template with ID
    /// "guard" gives "guard2" and the next one gives "guard4".
    /// </summary>
    public Person(PersonTemplate p)
    {
        Counter++;
        ID = p.ID;
        Counter++;
        UniqueID = ID + Counter;
        // The name is generated from the template's NameDB text rather than copied.
        Name = TextParser.FormatWithRespectToContext(p.NameDB);
        Portrait = p.Portrait;
        race = p.RacialIdentity;
        IdleMode = p.IdleParam;
        foreach (PersonalTraits trait in p.Traits)
        {
            Traits.Add(trait);
        }
        // The float Random.Range includes both ends, so equal Min and Max give that exact value.
        Neurotism = UnityEngine.Random.Range(p.MinNeurotism, p.MaxNeurotism);
        Extraversion = UnityEngine.Random.Range(p.MinExtraversion, p.MaxExtraversion);
        Openness = UnityEngine.Random.Range(p.MinOpenness, p.MaxOpenness);
        Agreeableness = UnityEngine.Random.Range(p.MinAgreeableness, p.MaxAgreeableness);
        Consientiousness = UnityEngine.Random.Range(p.MinConsientiousness, p.MaxConsientiousness);
        // The int Random.Range excludes its maximum, so MinMoney 100 and MaxMoney 200 give 100 to
        // 199.
        Money = UnityEngine.Random.Range(p.MinMoney, p.MaxMoney);
        Tags = p.Tags;
        OnChat = p.OnChat;
        // Only OnChat and OnAttacked come from the template; the other On* hooks stay null here,
        // so their handlers do nothing.
        OnAttacked = p.OnAttackParam;
        // Recomputes the same UniqueID as above, because Counter has not changed since.
        UniqueID = ID + Counter;
        foreach (InfoPiece infoPiece in p.StartingInfo)
        {
            // Starting info is added as-is, not through PushInfoPiece, so it is not passed through
            // DerivePiece.
            Memory.AddPiece(infoPiece);
        }
    }
    /// <summary>
    /// ID is still null here and concatenating null adds nothing, so UniqueID is only the counter
    /// digits, such as "5", unless a later overwrite replaces it.
    /// </summary>
    public Person()
    {
        Counter++;
        UniqueID = ID + Counter;
    }
    /// <summary>
    /// Moves money without checking the balance; the battle demand offers the paying branch only
    /// when the payer can cover the amount.
    /// </summary>
    public void Pay(Person p, int amount)
    {
        Money -= amount;
        p.Money += amount;
    }

    /// <summary>
    /// Acts only when the controller is an ArtificialController in BattleMode; otherwise it does
    /// nothing.
    /// </summary>
    public void StopFighting(Person ent)
    {
        if (controller is ArtificialController arController) {
            if (arController.CurrentMode is BattleMode)
            {
               ((BattleMode)arController.CurrentMode).MakePeace(ent.Container.HostEntity);
            }
        }
    }
    /// <summary>
    /// The asker leads: if the asker has no raid, one is created with the asker added first, then
    /// this person is added.
    /// </summary>
    public void JoinRaid(Person asker)
    {
        if (asker.CurrentRaid == null) {
            asker.CurrentRaid = new Raid(asker, new List<Person>());
            asker.CurrentRaid.AddPerson(asker);
        }
        asker.CurrentRaid.AddPerson(this);
    }

    /// <summary>
    /// Only a DamageRequest reaches the controller; the list returned here is always empty.
    /// </summary>
    public virtual List<DataReturn> Request(DataRequest request)
    {
        if (request is DamageRequest dInf && controller != null)
        {
            controller.OnAttack(dInf.Damage, dInf.Attacker);
        }
        return new List<DataReturn>();
    }
    /// <summary>
    /// Sums the tag emotion for the string form of every context value.
    /// </summary>
    public EmotionalVector GenerateFromContext(Context context)
    {
        EmotionalVector v = EmotionalVector.Empty;
        foreach (object o in context.ContextDict.Values)
        {
            v += GetEmotionFromTag(o.ToString());
        }
        return v;
    }
    /// <summary>
    /// Unlike CheckTag, this tolerates null Tags by returning an empty array.
    /// </summary>
    public string[] GetTags()
    {
        if (Tags != null)
        {
            return Tags.Split('|');
        }
        else
        {
            return new string[0];
        }
    }

    public void PushInfoPiece(InfoPiece piece)
    {
        // The memory stores the piece returned by DerivePiece, not the argument.
        InfoPiece activeInfo = piece.DerivePiece();
        Memory.AddPiece(activeInfo);
    }

    /// <summary>
    /// A linear map in which each output component sums all four input components, weighted by
    /// mixes of the personality scores. With every score zero, the 1f terms make the output equal
    /// the input. With Neurotism 0.5, the other scores 0 and input happiness 1, the components are
    /// 0.5, 0, 0 and -0.5.
    /// </summary>
    public virtual EmotionalVector GetEmotionalVectorThrough(EmotionalVector input)
    {
        float v2_h = (input.Hapinness * (1f - this.Neurotism + this.Openness) + input.Expectation * (-1f * this.Neurotism + this.Openness) + input.Curiousity * (this.Extraversion + this.Openness) + input.Admiration * (-1f * this.Consientiousness + this.Extraversion));
        float v2_e = (input.Hapinness * (this.Openness) + input.Expectation * (1f + this.Neurotism + this.Openness - this.Consientiousness) + input.Curiousity * (this.Neurotism - this.Openness + this.Extraversion) + input.Admiration * (this.Openness + this.Extraversion));
        float v2_c = (input.Hapinness * (this.Agreeableness + this.Openness) + input.Expectation * (-1f * this.Neurotism) + input.Curiousity * (1f + this.Extraversion + this.Openness - this.Neurotism) + input.Admiration * (this.Neurotism));
        float v2_a = (input.Hapinness * (-1f * this.Neurotism + this.Openness + this.Extraversion + this.Agreeableness) + input.Expectation * this.Consientiousness + input.Curiousity * this.Consientiousness + input.Admiration * (1f - this.Neurotism + this.Openness));
        return new EmotionalVector(v2_h, v2_e, v2_c, v2_a);
    }
    /// <summary>
    /// Dot product of the personality-mapped input with the option; mapped (0.5,0,0,-0.5) against
    /// option (1,0,0,1) scores 0.5 - 0.5 = 0.
    /// </summary>
    public virtual float GetPreferenceFromVector(EmotionalVector input, EmotionalVector reactionOption)
    {
        EmotionalVector t = GetEmotionalVectorThrough(input);
        return (t.Hapinness * reactionOption.Hapinness) + (t.Curiousity * reactionOption.Curiousity) + (t.Admiration * reactionOption.Admiration) + (t.Expectation * reactionOption.Expectation);
    }
    public virtual float GetPreferenceFromVector(EmotionalVector input, EmotionalVector reactionOption, EmotionalVector modifier)
    {
        // The modifier is added after the personality mapping, so the personality scores do not
        // scale it.
        EmotionalVector t = GetEmotionalVectorThrough(input) + modifier;
        return (t.Hapinness * reactionOption.Hapinness) + (t.Curiousity * reactionOption.Curiousity) + (t.Admiration * reactionOption.Admiration) + (t.Expectation * reactionOption.Expectation);
    }
    public virtual float GetPreferenceFromVector(EmotionalVector input, EmotionalVector reactionOption, List<InfoPiece> infos)
    {
        EmotionalVector t = EmotionalVector.Empty;
        foreach (InfoPiece inf in infos)
        {
            // Each remembered piece contributes its Attitude scaled by DegreeOfRelation to the
            // modifier.
            t += inf.Attitude * (inf.DegreeOfRelation);
        }
        return GetPreferenceFromVector(input, reactionOption, t);
    }

    public virtual float GetPreferenceFromVector(EmotionalVector input, EmotionalVector reactionOption, string tag)
    {
        // Unlike the modifier overloads, the tag emotion is added before the mapping, so the
        // personality scores do reshape it.
        EmotionalVector t = GetEmotionFromTag(tag);
        return GetPreferenceFromVector(input + t, reactionOption);
    }

    /// <summary>
    /// Weights each memory piece's reaction to the tag by the piece's DegreeOfRelation and sums the
    /// results.
    /// </summary>
    public virtual EmotionalVector GetEmotionFromTag(string tag)
    {
        EmotionalVector total = EmotionalVector.Empty;
        foreach (InfoPiece piece in Memory.Pieces)
        {
            total += piece.GetTagReaction(tag) * piece.DegreeOfRelation; ;
        }
        return total;
    }


    public void OnAttackNoticed()
    {

    }
    public void OnCryForHelpNoticed(Ship attacker)
    {
        if ((OnCryForHelp != null) && (OnCryForHelp != ""))
        {
            // The attacking ship's first passenger becomes "initiator", so that ship must carry at
            // least one passenger.
            DecisionTree tr = DatabaseCollection.Main.treeBase.GetNodeFromID(OnCryForHelp);
            tr.context.SetObject("initiator", attacker.Passengers.Passengers[0]);
            React(tr.GetFirst(this));
        }
    }
    public void OnPersonReact(Person noticed)
    {
        if ((OnPersonNoticed != null) && (OnPersonNoticed != ""))
        {
            // Same pattern as the cry-for-help handler, with the noticed person stored as
            // "noticed" in the tree context.
            DecisionTree tr = DatabaseCollection.Main.treeBase.GetNodeFromID(OnPersonNoticed);
            tr.context.SetObject("noticed", noticed);
            React(tr.GetFirst(this));
        }
    }
    public void OnItemReact(ItemCrate noticed)
    {
        if ((OnLootNoticed != null) && (OnLootNoticed != ""))
        {
            DecisionTree tr = DatabaseCollection.Main.treeBase.GetNodeFromID(OnLootNoticed);
            tr.context.SetObject("noticed", noticed);
            React(tr.GetFirst(this));
        }
    }
    /// <summary>
    /// Only artificial and player controllers speak, and the floating text needs
    /// Container.HostEntity.
    /// </summary>
    public void Say(string s)
    {
        if (controller is ArtificialController || controller is PlayerController)
        {
            FloatUpReplicas.Main.Say(this.Container.HostEntity.gameObject, s);
        }
    }

    public int GetAmountToHire()
    {
        return 1000;
    }
    /// <summary>
    /// Only station controllers act: a random quest from the command module is started on the
    /// player.
    /// </summary>
    public void SuggestQuest()
    {
        if (controller is StationController)
        {
            PlayerController.Main.React(controller.GetComponent<CommandModuleFunctionality>().GetRandomQuest().GetStartingNode());
        }
    }
    /// <summary>
    /// Builds a three-level dialogue: project choice, a player "Sure" confirmation, then an amount
    /// choice whose options carry InvestIntoResearch script calls.
    /// </summary>
    public void GenerateScienceInvestment()
    {
        Debug.Log("Started sequence from " + Name);
        // Needs a StationController placed under a SpaceBase, which supplies the Researching list.
        if (controller is StationController sController)
        {
            Debug.Log("Preparing controller " + Name);

            SpaceBase sb = controller.GetComponentInParent<SpaceBase>();
            List<string> options = new List<string>();
            string description = "\n \n ";
            foreach (var project in sb.Researching)
            {
                options.Add(project.Name);
                description += "<color=#ffd700ff>" + project.Name + "</color>" + " (Progress: " + ((int)project.ResearchDone) + "/ " + ((int)project.ResearchNeeded) + ")\n";
            }
            Debug.Log("Prepare options " + options.Count);
            options.Add("No, thank you");
            List<DecisionNode> nodes = new List<DecisionNode>();
            Debug.Log("Total options " + options.Count);
            // The options are one per project plus the decline option appended last; the loop's
            // Count - 1 skips that decline option.
            DecisionNode node = NodeFactory.CreateNode("Which of the currently ongoing research would you be most interested in funding? " + description, options.ToArray(), nodes);
            node.asker = this;
            for (int i = 0; i < node.options.Count - 1; i++)
            {
                // The context is replaced on each pass, so only the last one assigned receives
                // TargetBase below.
                node.context = new Context();
                List<string> moneyOptions = new List<string>();
                int[] moneyAmounts = new int[] { LuaFunctions.GetWithInflation(250), LuaFunctions.GetWithInflation(500), LuaFunctions.GetWithInflation(1000) };
                foreach (var m in moneyAmounts)
                {
                    // Only amounts the player can afford at build time are offered, and "No, thank
                    // you" is always appended.
                    if (m <= PlayerController.Main.person.Money)
                    {
                        moneyOptions.Add(m + " cr");
                    }
                }
                moneyOptions.Add("No, thank you");

                DecisionNode confirmationNode = NodeFactory.CreateNode("How much would you like to invest?", new string[] { "Sure" }, nodes);
                confirmationNode.asker = PlayerController.Main.person;
                node.options[i].NextNode = confirmationNode;
                DecisionNode nodeOption = NodeFactory.CreateNode("How much would you like to invest?", moneyOptions.ToArray(), nodes);
                nodeOption.asker = this;
                confirmationNode.options[0].NextNode = nodeOption;
                // Option j is paired with moneyAmounts[j], so labels and sums match while the
                // affordable amounts are the leading entries of the array. For project ID "lab1"
                // and amount 500, the sequence is dyn:InvestIntoResearch("lab1",tonumber(500)).
                for (int j = 0; j < nodeOption.options.Count - 1; j++)
                {
                    nodeOption.options[j].Sequence = "dyn:InvestIntoResearch(\"" + sb.Researching[i].ID + "\",tonumber(" + moneyAmounts[j] + "))";
                    Debug.Log(nodeOption.options[j].Sequence);
                }
            }
            // A single option means only the decline option was added, so there are no projects.
            if (node.options.Count == 1)
            {
                node.Description = "Unfrotunately, we have no ongoing research going on.";
            }
            node.context.SetObject("TargetBase", sb);
            Debug.Log("Prepare dialog " + Name);
            PlayerController.Main.React(node);
        }
    }

    /// <summary>
    /// Has three branches on the parent SpaceBase's CurrentProject: none, fully funded, or still
    /// needing money; only the last offers amounts.
    /// </summary>
    public void GenerateIndustryInvestment()
    {
        List<DecisionNode> nodes = new List<DecisionNode>();
        List<string> options = new List<string>();
        int[] moneyAmounts = new int[] { LuaFunctions.GetWithInflation(250), LuaFunctions.GetWithInflation(500), LuaFunctions.GetWithInflation(1000) };
        foreach (var m in moneyAmounts)
        {
            if (m <= PlayerController.Main.person.Money)
            {
                options.Add(m + " cr");
            }
        }
        options.Add("No, thank you");
        SpaceBase sb = controller.GetComponentInParent<SpaceBase>();
        if (sb.CurrentProject != null)
        {
            if (sb.CurrentProject.MoneyNeeded > sb.CurrentProject.CurrentMoney)
            {
                DecisionNode confirmationNode = NodeFactory.CreateNode("How much would you like to invest?", new string[] { "Sure" }, nodes);
                confirmationNode.asker = PlayerController.Main.person;

                DecisionNode node = NodeFactory.CreateNode("Right now we are working on the following: \n \n  <color=#f5d016>" + sb.CurrentProject.Name
                + "</color>\n \n How much would you like to invest?", options.ToArray(), nodes);
                node.asker = this;
                confirmationNode.options[0].NextNode = node;
                confirmationNode.context.SetObject("TargetBase", sb);
                for (int i = 0; i < node.options.Count - 1; i++)
                {
                    // Option i uses moneyAmounts[i] under the same leading-entries pairing; the
                    // base is named by UniqueName, such as dyn:InvestIntoIndustry(
                    // "baseA",tonumber(250)).
                    node.options[i].Sequence = "dyn:InvestIntoIndustry( \"" + sb.UniqueName + "\",tonumber(" + moneyAmounts[i] + "))";
                }
                PlayerController.Main.React(node);
            }
            else
            {
                DecisionNode node = NodeFactory.CreateNode("Unfortunately, the current project has been fully funded. But do not hesitate to invest for our next construction once it becomes available.", new string[] { "No problem!" }, nodes);
                node.asker = this;
                PlayerController.Main.React(node);
            }

        }
        else
        {
            {
                DecisionNode node = NodeFactory.CreateNode("Unfortunately, right now we are not building anything,", new string[] { "No problem!" }, nodes);
                node.asker = this;
                PlayerController.Main.React(node);
            }
        }
    }

    public void GenerateDefenceInvestment()
    {
        int[] moneyAmounts = new int[] { LuaFunctions.GetWithInflation(1000) };
    }

    /// <summary>
    /// This person demands money from asker. It proceeds when this ship's health fraction exceeds
    /// the asker's by more than 0.1 while the asker's is below 0.3, or whenever the asker is the
    /// player. Fractions 0.8 and 0.25 pass both tests.
    /// </summary>
    public void GenerateBattleMoneyDemand(Person asker)
    {
        Ship ourShip = asker.Container.HostEntity as Ship;
        Ship otherShip = this.Container.HostEntity as Ship;
        Debug.Log("Launched Money demand");
        Debug.Log(Name + " and " + asker.Name);
        bool conditionFullfilled = false;
        if ((otherShip.CurrentHealth / otherShip.MaxHealth - (ourShip.CurrentHealth / ourShip.MaxHealth)) > 0.1f)
        {
            if ((ourShip.CurrentHealth / ourShip.MaxHealth) < 0.3f)
            {
                conditionFullfilled = true;
            }
        }
        if (asker == PlayerController.Main.person)
        {
            conditionFullfilled = true;
        }
        if (conditionFullfilled)
        {
            Debug.Log("Money demand: condition fulfilled");
            int[] moneyAmounts = new int[] { LuaFunctions.GetWithInflation(400), LuaFunctions.GetWithInflation(800), LuaFunctions.GetWithInflation(1600) };
            List<DecisionNode> nodes = new List<DecisionNode>();
            List<string> options = new List<string>();
            foreach (var m in moneyAmounts)
            {
                options.Add("Let us agree on " + m + " cr, ok?");
            }
            // The asker picks an amount; each choice leads to a confirmation spoken by this
            // person.
            DecisionNode node = NodeFactory.CreateNode("How much do you want? ", options.ToArray(), nodes);
            node.asker = asker;
            for (int i = 0; i < moneyAmounts.Length; i++)
            {
                DecisionNode confirmationNode = NodeFactory.CreateNode("I would like a small donation of " + moneyAmounts[i] + " cr", new string[] { "Fine with you", "I'd rather not" }, nodes);
                confirmationNode.asker = this;
                // Checked against asker.Money when the graph is built: if it is unaffordable, both
                // answers end in refusal nodes with no payment.
                if (moneyAmounts[i] > asker.Money)
                {
                    confirmationNode.options[0].Description = "I don't have that much..";
                    DecisionNode fail1 = NodeFactory.CreateNode("I don't have that much... ", new string[] { "Why should it be my problem?" }, nodes);
                    fail1.asker = asker;
                    confirmationNode.options[0].NextNode = fail1;
                    DecisionNode fail2 = NodeFactory.CreateNode("How about no? ", new string[] { "Not very wise.." }, nodes);
                    confirmationNode.options[1].NextNode = fail2;
                    fail2.asker = asker;
                }
                else
                {
                    DecisionNode win = NodeFactory.CreateNode("Fine, here you go... ", new string[] { "Pleasure to have business with you." }, nodes);
                    win.asker = asker;
                    confirmationNode.options[0].NextNode = win;
                    // The accept branch runs a script that pays and then calls StopFighting in
                    // both directions.
                    confirmationNode.options[0].Sequence = "dyn:Launcher.Pay(asker,tonumber(" + moneyAmounts[i] + ")) \n Launcher.StopFighting(asker) \n asker.StopFighting(Launcher)";
                    DecisionNode fail1 = NodeFactory.CreateNode("How about no? ", new string[] { "Not very wise.." }, nodes);
                    fail1.asker = asker;
                    confirmationNode.options[1].NextNode = fail1;
                }

                node.options[i].NextNode = confirmationNode;
            }
            // This person reacts to the first node: through its controller, or by taking option 0
            // when it has none.
            React(node);
        }
        else
        {
            Debug.Log("Money demand: still wanting to fight.");
        }
    }

    public void GeneratePiracyDemand(Person target)
    {
        List<DecisionNode> nodes = new List<DecisionNode>();
        List<string> options = new List<string>();
        int[] moneyAmounts = new int[] { LuaFunctions.GetWithInflation(250), LuaFunctions.GetWithInflation(500), LuaFunctions.GetWithInflation(1000) };
    }
    public void GenerateRaidSuggestion()
    {

    }
    public override string ToString()
    {
        return UniqueID;
    }

}
/// <summary>
/// Holds the people aboard a host entity and forwards requests and saves to each of them.
/// </summary>
[MoonSharp.Interpreter.MoonSharpUserData]
public class PersonContainer
{
    public List<Person> Passengers = new List<Person>();
    public Entity HostEntity;

    /// <summary>
    /// Picks the first name from pcontainer0 to pcontainer99 without an existing .pcontainer file;
    /// if all exist, pcontainer99 is reused. For example, "ShipA" with pcontainer0 present gives
    /// "ShipApcontainer1".
    /// </summary>
    public string SaveToFile(string ParentName, string Path = "def")
    {
        string name = ParentName;
        if (Path == "def") {
            Path = Core.DataPath;
        }
        for (int i = 0; i < 100; i++)
        {
            name = ParentName + "pcontainer" + i;
            if (!File.Exists(Path + name + ".pcontainer"))
            {
                break;
            }
        }
        // A directory with the same name holds the person files; each line of the list file is a
        // person path relative to Path.
        Directory.CreateDirectory(Path + name);
        List<string> containerText = new List<string>();
        if (Passengers.Count > 0)
        {
            foreach (Person p in Passengers)
            {
                containerText.Add(p.SaveToFile(name + "/",Path));
            }
            File.WriteAllLines(Path + name + ".pcontainer", containerText);
        }
        else
        {
            // An empty container still gets an empty list file, which loads back as zero
            // passengers.
            File.Create(Path + name + ".pcontainer").Dispose();
        }
        return name + ".pcontainer";
    }
    /// <summary>
    /// A null filename leaves Passengers untouched; a missing file leaves the list cleared.
    /// HostEntity is not set here.
    /// </summary>
    public void LoadFromFile(string filename, string Path = "def")
    {
        if (filename != null) {
            if (Path == "def") {
                Path = Core.DataPath;
            }
            Passengers.Clear();
            if (File.Exists(Path + filename)) {
                foreach (string l in File.ReadAllLines(Path + filename)) {
                    Person p = new Person(l, Path);
                    p.Container = this;
                    Passengers.Add(p);
                }
            }
        }
    }
    /// <summary>
    /// Concatenates every passenger's results in passenger order.
    /// </summary>
    public virtual List<DataReturn> Request(DataRequest request)
    {
        List<DataReturn> result = new List<DataReturn>();
        foreach(Person p in Passengers)
        {
            result.AddRange(p.Request(request));
        }
        return result;
    }
}
/// <summary>
/// Holds randomisation ranges and defaults for creating Person instances; it is persisted through
/// PersonRepresentation.
/// </summary>
[Serializable]
public class PersonTemplate : Saveable
{
    public string ID;
    public Race RacialIdentity;
    public string Portrait;
    public string NameDB;
    public float Culture = 0;
    public int MinMoney = 0;
    public int MaxMoney = 0;
    public string IdleParam;

    public float MinNeurotism = 0;
    public float MaxNeurotism = 0;
    public float MinExtraversion = 0;
    public float MaxExtraversion = 0;
    public float MinOpenness = 0;
    public float MaxOpenness = 0;
    public float MinAgreeableness = 0;
    public float MaxAgreeableness = 0;
    public float MinConsientiousness = 0;
    public float MaxConsientiousness = 0;
    public string OnAttackParam;
    
    public string Tags;
    public string OnChat;
    public float Charisma = 0.0f;
    public float Agility = 0.0f;
    public float Aim = 0.0f;

    public List<PersonalTraits> Traits = new List<PersonalTraits>();
    public List<InfoPiece> StartingInfo = new List<InfoPiece>();

    /// <summary>
    /// The serialisable image of a template, in which StartingInfo is stored as InfoLinks strings.
    /// </summary>
    [Serializable]
    public class PersonRepresentation
    {
        public string ID;
        public Race RacialIdentity;
        public string Portrait;
        public string NameDB;
        public float Culture = 0;
        public int MinMoney = 0;
        public int MaxMoney = 0;
        public string IdleParam;

        public float MinNeurotism = 0;
        public float MaxNeurotism = 0;
        public float MinExtraversion = 0;
        public float MaxExtraversion = 0;
        public float MinOpenness = 0;
        public float MaxOpenness = 0;
        public float MinAgreeableness = 0;
        public float MaxAgreeableness = 0;
        public float MinConsientiousness = 0;
        public float MaxConsientiousness = 0;
        public string OnAttackParam;
        public string Tags;
        public string OnChat;
        public List<string> InfoLinks = new List<string>();

        public List<PersonalTraits> Traits = new List<PersonalTraits>();
        /// <summary>
        /// Copies every public field whose name and type match the template's. Charisma, Agility,
        /// Aim and StartingInfo have no counterpart here and are not carried; InfoLinks is filled
        /// from each piece's ToString.
        /// </summary>
        public PersonRepresentation(PersonTemplate sh)
        {
            var sRepField = sh.GetType().GetFields();
            foreach (var field in this.GetType().GetFields())
            {
                foreach (var field2 in sRepField)
                {
                    if (field2.Name == field.Name)
                    {
                        if (field.FieldType.IsEquivalentTo(field2.FieldType))
                        {
                            field.SetValue(this, field2.GetValue(sh));
                        }
                    }
                }
            }
            foreach (InfoPiece p in sh.StartingInfo)
            {
                InfoLinks.Add(p.ToString());
            }
        }
    }
    public PersonTemplate(PersonTemplate origin)
    {

    }

    /// <summary>
    /// Tags must be non-null here, unlike Person.GetTags.
    /// </summary>
    public bool CheckTag(string s)
    {
        foreach (string t in Tags.Split('|')) {
            if (t == s) {
                return true;
            }
        }
        return false;
    }
    public PersonTemplate()
    {

    }

    /// <summary>
    /// The reverse of the representation constructor. InfoLinks are resolved through infoTemplates
    /// and appended to StartingInfo rather than replacing it.
    /// </summary>
    public void Fill(PersonRepresentation rep)
    {
        var sRepField = rep.GetType().GetFields();
        foreach (var field in this.GetType().GetFields())
        {
            foreach (var field2 in sRepField)
            {
                if (field2.Name == field.Name)
                {
                    if (field.FieldType.IsEquivalentTo(field2.FieldType))
                    {
                        field.SetValue(this, field2.GetValue(rep));
                    }
                }
            }
        }
        foreach (string p in rep.InfoLinks)
        {
            StartingInfo.Add(DatabaseCollection.Main.infoTemplates.GetInfoPieceFromLink(p));
        }
    }
    public object GetImage()
    {
        return new PersonRepresentation(this);
    }

    /// <summary>
    /// Reads the JSON into a representation, then fills this template from it.
    /// </summary>
    public void LoadFromFile(string path)
    {
        PersonRepresentation rep = JsonUtility.FromJson<PersonRepresentation>(File.ReadAllText(path));
        Fill(rep);
    }
    public override string ToString()
    {
        return "P_" + ID;
    }
    /// <summary>
    /// Writes to Core.DataPath + "/People/P_&lt;ID&gt;.person"; ID "guard" gives
    /// "/People/P_guard.person", which is returned without DataPath.
    /// </summary>
    public string SaveToFile()
    {
        string st = "/People/" + this.ToString() + ".person";
        {
            File.WriteAllText(Core.DataPath + st, GetFileContent());
            return st;
        }
    }

    /// <summary>
    /// Compact JSON of the representation, not of the template itself.
    /// </summary>
    public string GetFileContent()
    {
        return JsonUtility.ToJson(GetImage());
    }
}

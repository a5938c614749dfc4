/*
 * A quest built from a QuestTemplate or restored from JSON, with a giver and taker base and an
 * object to act on. The constructor runs a type-specific initializer, GetStartingNode offers the
 * quest in dialogue, OnQuestTaken starts it, and Request handles tick and station-talk requests
 * that lead to OnQuestCompletion, which pays the reward and moves it to the player's completed
 * list. Saving goes through the nested representation, which replaces references with unique names
 * or prefixed IDs that LoadQuestFromRepr resolves again from Core.Main.Entities and the player's
 * cargo.
 */
using System;
using System.Collections.Generic;
using MoonSharp.Interpreter;
using UnityEngine;
[MoonSharpUserData]
[Serializable]
public class Quest : Requestable
{
    /// <summary>
    /// JSON-friendly copy of a quest: bases and entities are stored by UniqueName and the acted-on
    /// object as a prefixed string.
    /// </summary>
    [Serializable]
    public class QuestSerializedRepresentation
    {
        public string ID;
        public QuestType Type;
        public QuestState state;
        public string Giver;
        public string Taker;
        public float TimeToComplete;
        public string Name;
        public string Description;
        public string Objective;
        public string OnFinish;
        public float Reward;
        public bool Broken;
        public int InnerState;
        /// <summary>
        /// Starts empty so that a quest whose object is neither an Entity nor an Item loads without
        /// matching either prefix.
        /// </summary>
        public string ObjectForAction = "";
        public string SequenceToStart;
        public string SequenceToFinish;
        public string EventOnFinish;
        public string Map;
        public string Destination;
        public QuestSerializedRepresentation()
        {

        }
        public QuestSerializedRepresentation(Quest q)
        {
            this.ID = q.ID;
            this.Type = q.Type;
            this.state = q.state;
            if (q.Giver != null)
                this.Giver = q.Giver.UniqueName;
            if (q.Taker != null)
                this.Taker = q.Taker.UniqueName;
            this.TimeToComplete = q.TimeToComplete;
            this.Name = q.Name;
            this.Description = q.Description;
            this.Objective = q.Objective;
            this.OnFinish = q.OnFinish;
            this.SequenceToStart = q.SequenceToStart;
            this.SequenceToFinish = q.SequenceToFinish;
            this.EventOnFinish = q.EventOnFinish;
            this.Reward = q.Reward;
            this.Broken = q.Broken;
            Debug.Log(ObjectForAction);
            if (q.Destination != null)
                this.Destination = q.Destination.UniqueName;
            // An Entity is saved as "ent_" plus its UniqueName and an Item as "it_" plus its ID;
            // LoadQuestFromRepr strips the same prefixes.
            if (q.ObjectForAction is Entity)
                ObjectForAction = "ent_" + (q.ObjectForAction as Entity).UniqueName;
            if(q.ObjectForAction is Item)
            {
                var item = q.ObjectForAction as Item;
                ObjectForAction = "it_" + item.ID;
            }
        }
    }
    public string ID;
    public QuestType Type;
    public QuestState state;
    public SpaceBase Giver;
    public string GiverID;
    public SpaceBase Taker;
    public string TakerID;
    public float TimeToComplete;
    public string Name;
    public string Description;
    public string Objective;
    public string OnFinish;
    public float Reward;
    public bool Broken;
    public int InnerState;
    /// <summary>
    /// Holds the delivered Item for delivery quests, the hunted Ship for kill quests, or an Entity
    /// restored from an "ent_" string.
    /// </summary>
    public object ObjectForAction;
    public string ObjectID;
    public string SequenceToStart;
    public string SequenceToFinish;
    public string EventOnFinish;
    public Entity Destination;
    public Context context;

    
    
    /// <summary>
    /// Round trip: the string from here can be given to the string constructor or
    /// FillFromSerialization to rebuild the quest.
    /// </summary>
    public string GetSerialization() {
        return JsonUtility.ToJson(new QuestSerializedRepresentation(this));
    }

    public Quest(string s)
    {
        FillFromSerialization(s);
    }

    public void FillFromSerialization(string s) {
        var repr = JsonUtility.FromJson<QuestSerializedRepresentation>(s);
        LoadQuestFromRepr(repr);
        }
    /// <summary>
    /// Entities must already be registered in Core.Main.Entities and the player must be in a Ship,
    /// since both are read here.
    /// </summary>
    public void LoadQuestFromRepr(QuestSerializedRepresentation q)
    {
        this.ID = q.ID;
        this.Type = q.Type;
        this.state = q.state;
        // A null or empty name skips the lookup; an unknown name reaches the dictionary indexer.
        if(!string.IsNullOrEmpty(q.Giver))
            this.Giver = Core.Main.Entities[q.Giver] as SpaceBase;
        if (!string.IsNullOrEmpty(q.Taker))
            this.Taker = Core.Main.Entities[q.Taker] as SpaceBase;
        this.TimeToComplete = q.TimeToComplete;
        this.Name = q.Name;
        this.Description = q.Description;
        this.Objective = q.Objective;
        this.OnFinish = q.OnFinish;
        this.SequenceToStart = q.SequenceToStart;
        this.SequenceToFinish = q.SequenceToFinish;
        this.EventOnFinish = q.EventOnFinish;
        this.Reward = q.Reward;
        this.Broken = q.Broken;
        if (!string.IsNullOrEmpty(q.Destination))
            this.Destination = Core.Main.Entities[q.Destination];
        Debug.Log(q.ObjectForAction + " was found to act upon");
        // "ent_Alpha" is looked up as "Alpha"; an unknown name leaves ObjectForAction unset
        // instead of throwing.
        if (q.ObjectForAction.StartsWith("ent_"))
        {
            Debug.Log(q.ObjectForAction + " is an entity");
            if (Core.Main.Entities.ContainsKey(q.ObjectForAction.Substring(4)))
            {
                Debug.Log(q.ObjectForAction + " was found in the base");
                ObjectForAction = Core.Main.Entities[q.ObjectForAction.Substring(4)];
                // A restored entity target also becomes the destination, overriding any
                // Destination loaded above.
                this.Destination = ObjectForAction as Entity;
            }

        }
        // The item is taken from the player's cargo by ID; if it is missing and the quest is not
        // yet rewarded, a new copy is put into the cargo and becomes the quest's item.
        if(q.ObjectForAction.StartsWith("it_"))
        {
            var notInCargo = true;
            foreach (var item in (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.Items)
            {
                if(item.ID == q.ObjectForAction.Substring(3))
                {
                    ObjectForAction = item;
                    notInCargo = false;
                    break;
                }
            }
            // state was already copied from the representation, so a rewarded quest does not
            // recreate its missing item.
            if (notInCargo && state != QuestState.Rewarded) { 
                ObjectForAction = ItemFactory.GenerateItemFromID(q.ObjectForAction.Substring(3), 1);
                (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.AddItem(ObjectForAction as Item);
            }
        }
    }
    public void OnExpired()
    {

    }

    /// <summary>
    /// Registers the quest with the player, clears the giver's offered quest, and for deliveries
    /// puts the item into the player's ship cargo.
    /// </summary>
    public void OnQuestTaken()
    {
        PlayerController.Main.TakeQuest(this);
        if (Giver != null)
            Giver.GetComponentInChildren<CommandModuleFunctionality>().CurrentQuest = null;
        if (Type == QuestType.Delivery)
        {
            (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.AddItem(ObjectForAction as Item);
            state = QuestState.Taken;
        }
        if (SequenceToStart != "")
        {
            // A fresh Context is filled from the player's personal context so the start sequence
            // sees the player's values.
            var cont = new Context();
            if (PlayerController.Main.person.PersonalContext != null)
                cont.AbsorbContext(PlayerController.Main.person.PersonalContext);
            SequenceFactory.GetSequenceByID(SequenceToStart,cont, PlayerController.Main.person)?.Launch();
        }
    }

    public void OnUpdate()
    {

    }

    /// <summary>
    /// Picks the transform the player should head to: the taker for deliveries, the victim until a
    /// kill is done, otherwise the acted-on object or null.
    /// </summary>
    public Transform GetTarget()
    {
        if (Type == QuestType.Delivery)
        {
            return Taker.transform;
        }
        else if (Type == QuestType.Kill)
        {
            if (state == QuestState.Taken)
            {
                // The cast makes the comparison use Unity's null check, so a destroyed target
                // counts as null and the kill quest is marked Completed here.
                if (ObjectForAction as MonoBehaviour == null)
                {
                    state = QuestState.Completed;
                    return Taker.transform;
                }
                else
                    return (ObjectForAction as MonoBehaviour).transform;
            }
            else
                return Taker.transform;
        }
        else
        {
            if ( state == QuestState.Completed && Taker != null)
                return Taker.transform;
            else
            {


                // A non-MonoBehaviour object or a failure reading its transform both give null.
                if(ObjectForAction != null && ObjectForAction is MonoBehaviour)
                {
                    try { 
                        Transform res = (ObjectForAction as MonoBehaviour).transform; 
                        return res; 
                    }
                    catch (Exception e)
                    {
                        return null; }
                }
                else
                    return null;
            }
        }
    }

    /// <summary>
    /// With no destination the zero vector is returned, which cannot be told apart from a real
    /// destination at the origin.
    /// </summary>
    public Vector3 GetDestination()
    {
        if (Destination == null)
            return new Vector3();
        return Destination.transform.position;
    }

    /// <summary>
    /// Sets Rewarded, pays Reward truncated to int (120.9 pays 120) and moves the quest from taken
    /// to completed.
    /// </summary>
    public void OnQuestCompletion(bool ShowFinishingNode = true)
    {
        state = QuestState.Rewarded;
        PlayerController.Main.person.Money += (int)Reward;
        PlayerController.Main.QuestsTaken.Remove(this);
        PlayerController.Main.QuestsCompleted.Add(this);
        // Only React depends on ShowFinishingNode; the CurrentQuest decrement written after it on
        // the same line runs every time.
        if (ShowFinishingNode)
            PlayerController.Main.React(GetFinishingNode()); PlayerController.Main.CurrentQuest--;
        // The delivered item is removed from the player's ship cargo once the quest is rewarded.
        if (Type == QuestType.Delivery)
        {
            (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.DestroyItem(ObjectForAction as Item);
        }
        CurrentQuestIndicator.Main.UpdateIndicator();
        if (SequenceToFinish != "")
        {
            var cont = new Context();
            if (PlayerController.Main.person.PersonalContext != null)
                cont.AbsorbContext(PlayerController.Main.person.PersonalContext);
            SequenceFactory.GetSequenceByID(SequenceToFinish, cont, PlayerController.Main.person)?.Launch();
        }
        if(EventOnFinish != "")
        {
            // The finishing event gets the taker both as its starter and as its second argument.
            EventFactory.Main.GenerateEvent(DatabaseCollection.Main.eventBase.GetByID(EventOnFinish), Taker, Taker);
        }
    }

    /// <summary>
    /// Builds the offer dialogue and stores the quest, target base, object and reward in the node's
    /// context for text formatting and the AcceptQuest sequence.
    /// </summary>
    public DecisionNode GetStartingNode()
    {
        string[] options = { "I accept", "I am not interested" };
        var nexts = new List<DecisionNode>();
        var node = NodeFactory.CreateNode(Description, options, nexts);
        // Requires a Giver with a StationController in its children.
        node.asker = Giver.GetComponentInChildren<StationController>().person;
        node.options[0].Sequence = "AcceptQuest";
        node.context.SetObject("quest", this);
        node.context.SetObject("ChangedNode", true);
        node.context.SetObject("TargetBase", Taker);
        node.context.SetObject("TargetObject", ObjectForAction);
        node.context.SetObject("Reward", Reward);
        context = node.context;
        // Description and Objective are overwritten with their formatted text.
        Description = TextParser.FormatWithRespectToContext(Description, context);
        Objective = TextParser.FormatWithRespectToContext(Objective,context);
        return node;
    }

    /// <summary>
    /// The asker is the taker's station person, falling back to the giver's when there is no taker.
    /// </summary>
    public DecisionNode GetFinishingNode()
    {
        string[] options = { "Pleasure to work with you"};
        var nexts = new List<DecisionNode>();
        var node = NodeFactory.CreateNode(OnFinish, options, nexts);
        if (Taker != null)
            node.asker = Taker.GetComponentInChildren<StationController>().person;
        else if (Giver != null)
            node.asker = Giver.GetComponentInChildren<StationController>().person;
        return node;
    }



    /// <summary>
    /// Chooses the taker at random among up to three bases closest to the giver, or to the player's
    /// host entity when there is no giver.
    /// </summary>
    public void InitializeDelivery(string Param)
    {
        List<SpaceBase> bases;
        if(Giver != null)
            bases = Core.Main.GetClosestBases(Giver, 3);
        else
            bases = Core.Main.GetClosestBases(PlayerController.Main.person.Container.HostEntity.transform.position, 3);
        // Random.Range with ints excludes its upper bound, so every index from 0 to Count-1 can be
        // chosen.
        if (bases.Count != 0)
            Taker = bases[UnityEngine.Random.Range(0, bases.Count)];
        else
        {
            // With no bases found, the quest returns to its giver and is flagged Broken.
            Taker = Giver;
            Broken = true;
        }
        // The item is created here and only put into cargo by OnQuestTaken.
        ObjectForAction = ItemFactory.GenerateItemFromID(Param,1);
    }
    /// <summary>
    /// Targets a random ship carrying the given tag, never the player's own ship; with no candidate
    /// the quest is Broken and has no target.
    /// </summary>
    public void InitializeKill(string Param)
    {
        Taker = Giver;
        List<Ship> ships = Core.Main.GetPeopleWithTag(Param);
        if(PlayerController.Main.CheckIfShipped() && ships.Contains(PlayerController.Main.person.Container.HostEntity as Ship))
        {
            ships.Remove(PlayerController.Main.person.Container.HostEntity as Ship);
        }
        if (ships.Count == 0)
        {Broken = true; return;}
        ObjectForAction = ships[UnityEngine.Random.Range(0, ships.Count)];

    }
    public void CheckQuest()
    {

    }
    public void InitializeSequence(string Param)
    {
        Taker = Giver;
    }
    public void InitializeProtect(string Param)
    {
        Taker = Giver;
    }

    /// <summary>
    /// Always returns an empty list; the requests only change quest state.
    /// </summary>
    public List<DataReturn> Request(DataRequest req)
    {
        // A tick completes a taken kill quest once its target has been destroyed, and refreshes
        // the indicator.
        if(req is QuestTick)
        {
            if(Type == QuestType.Kill && state == QuestState.Taken)
            {
                if (ObjectForAction as MonoBehaviour == null) { state = QuestState.Completed; CurrentQuestIndicator.Main.UpdateIndicator(); }
            }
        }
        // Talking to the taker finishes a delivery only while the item is still in the player's
        // cargo; kill and sequence quests finish once Completed.
        if(req is TalkToStationRequest)
        {
            if (Type == QuestType.Delivery && ((TalkToStationRequest)req).Station == Taker && (PlayerController.Main.person.Container.HostEntity as Ship).Cargo.Items.Contains(ObjectForAction as Item))
            {
                OnQuestCompletion();
            }
            if (Type == QuestType.Kill && state == QuestState.Completed)
                OnQuestCompletion();
            if (Type == QuestType.Sequence && state == QuestState.Completed)
                OnQuestCompletion();
        }
        return new List<DataReturn>();
    }
    /// <summary>
    /// Quests start in the Taken state, and the switch runs the initializer for their type.
    /// </summary>
    public Quest(QuestTemplate template,SpaceBase Giver = null)
    {
        ID = template.ID;
        Type = template.Type;
        TimeToComplete = template.TimeToComplete;
        state = QuestState.Taken;
        Name = template.Name;
        Description = template.Description;
        Objective = template.Objective;
        this.Giver = Giver;
        OnFinish = template.OnFinish;
        // The template reward is scaled by current inflation, so 100 at an inflation of 1.2
        // becomes 120.
        Reward = template.Reward * Economics.Main.Inflation;
        SequenceToStart = template.SequenceOnStart;
        SequenceToFinish = template.SequenceOnFinish;
        EventOnFinish = template.EventOnFinish;
        switch (Type)
        {
            case QuestType.Delivery:
                InitializeDelivery(template.ObjectInQuestion);
                break;
            case QuestType.Kill:
                InitializeKill(template.ObjectInQuestion);
                break;
            case QuestType.Protect:
                InitializeProtect(template.ObjectInQuestion);
                break;
            case QuestType.Sequence:
                InitializeSequence(template.ObjectInQuestion);
                break;
        }

    }
}

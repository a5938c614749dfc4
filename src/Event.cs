using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runtime event built from an EventTemplate by EventFactory. Entity references are stored directly
/// here; EventSerialization holds their unique names instead so the event can be written to JSON.
/// </summary>
[System.Serializable]
public class Event{
    public string ID;
    public string UniqueID;
    /// <summary>
    /// Not read or changed by any code in this class, and as a static field it is never part of a
    /// JsonUtility save.
    /// </summary>
    public static int Counter = 0;
    public EventType Type;
    public string Name;
    public string Description;
    public float Distance; //Description and distance are for how it is discovered, either by rumor or by sensors.
    public string SequenceToLaunch;//Sequence to launch upon activation, for an ongoing event or one that has beginning and end sequences
    public string Modifiers; //Modifiers applied to the event subject. 
    public string InfoTranslated; //Knowledge of the event, spread via infomatriarchs.
    public string Tags; //Tags for the event
    public string TargetTags; //Tags for the event target, based on which events filter the pool of targets from the original list
    public string OriginTags; //Tags for the event origin.
    public string SpecialTags; //Tags that affect reactions.
    public string SpecialTags2; //Tags that affect reactions, normally target specific
    public string LTGoal; //Long Term goal acquired when interacting with the event
    public EmotionalVector source;
    public EmotionalVector response1;
    public EmotionalVector response2;
    public string ReactionAI; //Reaction of an AI to this event, only relevant for global and other events
    public string ReactionPlayer; //Reaction of the player upon encountering the event. For station events and local, nor relevant for global
    public string ReactionTarget; //Reaction of the entity targeted by the event.
    public string OnFinishSequence; //Follow up sequence upon resolution of the ongoing event.
    public float TimeStarted;
    public float TimeFinishes;
    public Entity Starter;
    public Entity Target;
    public float Duration;
    public bool Unique;
    public int Priority;
    /// <summary>
    /// Set true at the end of OnActivate. It is carried through EventSerialization, so a reloaded
    /// event keeps its activated state.
    /// </summary>
    bool isActivated;

    public enum EventType{
        Station,
        Global,
        Raid,
        Local,
        Reaction,
        Other
    }

    /// <summary>
    /// Flat JSON form of an Event for JsonUtility. Starter and Target become entity unique names
    /// and are resolved back through Core.Main.Entities when loading.
    /// </summary>
    [System.Serializable]
    public class EventSerialization {
        public string ID;
        public string UniqueID;
        public static int Counter = 0;
        public EventType Type;
        public string Name;
        public string Description;
        public float Distance; //Description and distance are for how it is discovered, either by rumor or by sensors.
        public string SequenceToLaunch;//Sequence to launch upon activation, for an ongoing event or one that has beginning and end sequences
        public string Modifiers; //Modifiers applied to the event subject. 
        public string InfoTranslated; //Knowledge of the event, spread via infomatriarchs.
        public string Tags; //Tags for the event
        /// <summary>
        /// Defaults to empty so a JSON record without this field still matches the empty-string
        /// check in PrepareRaid.
        /// </summary>
        public string TargetTags = ""; //Tags for the event target, based on which events filter the pool of targets from the original list
        public string OriginTags; //Tags for the event origin.
        public string SpecialTags; //Tags that affect reactions.
        public string SpecialTags2; //Tags that affect reactions, normally target specific
        public string LTGoal; //Long Term goal acquired when interacting with the event
        public EmotionalVector source;
        public EmotionalVector response1;
        public EmotionalVector response2;
        public string ReactionAI; //Reaction of an AI to this event, only relevant for global and other events
        public string ReactionPlayer; //Reaction of the player upon encountering the event. For station events and local, nor relevant for global
        public string ReactionTarget; //Reaction of the entity targeted by the event.
        public string OnFinishSequence; //Follow up sequence upon resolution of the ongoing event.
        public float TimeStarted;
        public float TimeFinishes;
        /// <summary>
        /// Stays null when the event had no starter, because the constructor below only assigns it
        /// for a non-null entity.
        /// </summary>
        public string Starter;
        public string Target;
        public float Duration;
        public bool Unique;
        public int Priority;
        public bool isActivated;
        public string Map;
        /// <summary>
        /// Private and not marked SerializeField, so JsonUtility skips this and Finished. They are
        /// never saved.
        /// </summary>
        int phase;
        bool Finished;

        /// <summary>
        /// Parameterless constructor for callers that build an empty record.
        /// </summary>
        public EventSerialization(){

        }

        /// <summary>
        /// TimeStarted and TimeFinishes are not copied here, so a saved event always reloads with
        /// both at zero.
        /// </summary>
        public EventSerialization(Event ev){
            ID=ev.ID;
            UniqueID=ev.UniqueID;
            Type=ev.Type;
            Name=ev.Name;
            Description=ev.Description;
            Distance=ev.Distance; //Description and distance are for how it is discovered, either by rumor or by sensors.
            SequenceToLaunch=ev.SequenceToLaunch;//Sequence to launch upon activation, for an ongoing event or one that has beginning and end sequences
            Modifiers=ev.Modifiers; //Modifiers applied to the event subject. 
            InfoTranslated=ev.InfoTranslated; //Knowledge of the event, spread via infomatriarchs.
            Tags=ev.Tags; //Tags for the event
            TargetTags=ev.TargetTags; //Tags for the event target, based on which events filter the pool of targets from the original list
            OriginTags=ev.OriginTags; //Tags for the event origin.
            SpecialTags=ev.SpecialTags; //Tags that affect reactions.
            SpecialTags2=ev.SpecialTags2; //Tags that affect reactions, normally target specific
            Priority=ev.Priority;
            LTGoal=ev.LTGoal; //Long Term goal acquired when interacting with the event
            source=ev.source;
            response1=ev.response1;
            response2=ev.response2;
            ReactionAI=ev.ReactionAI; //Reaction of an AI to this event, only relevant for global and other events
            ReactionPlayer=ev.ReactionPlayer; //Reaction of the player upon encountering the event. For station events and local, nor relevant for global
            ReactionTarget=ev.ReactionTarget; //Reaction of the entity targeted by the event.
            OnFinishSequence=ev.OnFinishSequence; //Follow up sequence upon resolution of the ongoing event.
            isActivated = ev.isActivated;
            Map=ev.Map;
            if (ev.Starter != null){
                Starter = ev.Starter.UniqueName;
            }
            if (ev.Target != null){
                Target = ev.Target.UniqueName;
            }
            Duration = ev.Duration;
            Unique = ev.Unique;
        }
    }     
    int phase = 0;

    bool Finished;

    public string Map;

    public Event(){
        
    }

    /// <summary>
    /// Rebuilds an event from its saved form. Every entity named in Starter or Target must already
    /// be registered in Core.Main.Entities, otherwise the dictionary lookup throws.
    /// </summary>
    public Event(EventSerialization ev){
        ID=ev.ID;
        UniqueID=ev.UniqueID;
        Type=ev.Type;
        Name=ev.Name;
        Description=ev.Description;
        Distance=ev.Distance; //Description and distance are for how it is discovered, either by rumor or by sensors.
        SequenceToLaunch=ev.SequenceToLaunch;//Sequence to launch upon activation, for an ongoing event or one that has beginning and end sequences
        Modifiers=ev.Modifiers; //Modifiers applied to the event subject. 
        InfoTranslated=ev.InfoTranslated; //Knowledge of the event, spread via infomatriarchs.
        Tags=ev.Tags; //Tags for the event
        TargetTags=ev.TargetTags; //Tags for the event target, based on which events filter the pool of targets from the original list
        OriginTags=ev.OriginTags; //Tags for the event origin.
        SpecialTags=ev.SpecialTags; //Tags that affect reactions.
        SpecialTags2=ev.SpecialTags2; //Tags that affect reactions, normally target specific
        Priority=ev.Priority;
        LTGoal=ev.LTGoal; //Long Term goal acquired when interacting with the event
        source=ev.source;
        response1=ev.response1;
        response2=ev.response2;
        ReactionAI=ev.ReactionAI; //Reaction of an AI to this event, only relevant for global and other events
        ReactionPlayer=ev.ReactionPlayer; //Reaction of the player upon encountering the event. For station events and local, nor relevant for global
        ReactionTarget=ev.ReactionTarget; //Reaction of the entity targeted by the event.
        OnFinishSequence=ev.OnFinishSequence; //Follow up sequence upon resolution of the ongoing event.
        isActivated = ev.isActivated;
        Map=ev.Map;
        // A null or empty name counts as "no entity" here.
        if (!string.IsNullOrEmpty(ev.Starter)){
            Starter = Core.Main.Entities[ev.Starter];
        }
        if (!string.IsNullOrEmpty(ev.Target)){
            Target = Core.Main.Entities[ev.Target];
        }
        Duration=ev.Duration;
        Unique=ev.Unique;
    }

    /// <summary>
    /// Runs once, right after EventFactory adds the event to ActiveEvents. A raid picks its target
    /// and crew; a local event pushes its info piece to the people around; a station event attaches
    /// its modifier to Target.
    /// </summary>
    public void OnActivate(){
        Debug.Log("Event activated ");
        Debug.Log(Type);
        if (Type == EventType.Raid){
            PrepareRaid();
            Debug.Log("Raid activated ");
        }
        if (Type == EventType.Local){
            LocalEffect();
        }
        if (Type == EventType.Station){
            // The modifier is only applied when Modifiers parses to a non-null Modifier. Its
            // description is then appended so the player can see the effect.
            Modifier mod = ModifierConstructor.Construct(Modifiers);
            if (mod!=null){
                Target.modifiers.Add(mod);
                Description += "\n \n" + mod.GetDescription();
            }
        }
        isActivated = true;
    }

    /// <summary>
    /// Picks the nearest suitable MobBase to Starter, recruits a leader and up to six followers
    /// from Persons within Distance, and gives the leader the LTGoal long-term goal. Any failure
    /// returns silently and no raid is created.
    /// </summary>
    void PrepareRaid(){
        Debug.Log("Preparing");
        MobBase[] Bases = MonoBehaviour.FindObjectsOfType<MobBase>(); //Get a list of all bases
        if (Bases.Length == 0){
            Debug.Log("No bases found");
            return;
        }

        int chosen = -1;
        // Starting "best" distance. A base more than 1,000,000 units from Starter can never be
        // chosen.
        float closestDistance = 1000000;
        Debug.Log("Looking for " + TargetTags);
        for (int i = 0; i < Bases.Length; i++){
            if (Bases[i] != null){
                Debug.Log(Bases[i].UniqueName + " with tags " +Bases[i].Tags);
                bool Suitable = true;
                // A plain substring match: TargetTags "Pir" also matches a base tagged
                // "Pirate|Outpost". A base with null or empty tags is always excluded once a
                // target tag is required.
                if (TargetTags != ""){ //If the base needs a specific tag to be raided.
                    if(Bases[i].Tags != null && Bases[i].Tags != ""){
                        if (!Bases[i].Tags.Contains(TargetTags)){
                            Suitable = false;
                        }
                    }
                    else{
                        Suitable = false;
                    }
                }
                if (Suitable){
                    float distance = Vector3.Distance(Starter.transform.position, Bases[i].transform.position);
                    if (distance < closestDistance){
                        closestDistance = distance;
                        chosen = i;
                    }
                }
            }
        }
        if (chosen == -1){
            return;
        }
        MobBase targetBase = Bases[chosen];
        Debug.Log("Chosen mob base ");

        //Get Raid leader from this starting faction
        List<Person> allPeople = Core.Main.GetPeopleInRadius(Starter.transform.position, Distance);
        List<Person> suitablePeople = new List<Person>();
        foreach (Person p in allPeople){
            // A candidate must carry SpecialTags, be AI-controlled and not already belong to a
            // raid.
            if (p.CheckTag(SpecialTags) && p.controller is ArtificialController){ //Tag based
                if (p.CurrentRaid == null){
                    suitablePeople.Add(p);
                }
            }
        }
        if (suitablePeople.Count == 0){
            return;
        }

        // Random.Range with int arguments excludes the upper bound, so every index from 0 to
        // Count-1 can be picked.
        Person chosenPerson = suitablePeople[Random.Range(0, suitablePeople.Count)]; //Choose randomly among available people

        UIMap.Main.AddMarker(chosenPerson.Container.HostEntity.transform, UIMarker.UIMarkerType.Boss, 0);

        Debug.Log("Chosen Leader ");
        //Gather a group of pirates (up to 6)
        List<Person> suitableGroup = new List<Person>();
        suitableGroup.Add(chosenPerson);

        // Counts down once per recruit. The leader has already been added, so the group can reach
        // seven people.
        int NumGrp = 6;

        // The leader is still in suitablePeople and is skipped below.
        foreach (Person p in suitablePeople){ //Could be replaced by ordering personnel by distance or by preference
            // The single & is a non-short-circuit AND. Both mode checks always run, and the result
            // matches && because both operands are plain bools.
            if (p.controller is ArtificialController && (!(((ArtificialController)(p.controller)).CurrentMode is BattleMode) & !(((ArtificialController)(p.controller)).CurrentMode is WanderAndSearchMode))){
                if (p.CurrentRaid == null && p != chosenPerson){
                    // A person joins only if they prefer response1 over response2 toward the
                    // source vector. This is where the event's emotional vectors decide raid
                    // membership.
                    if (p.GetPreferenceFromVector(source, response2) < p.GetPreferenceFromVector(source, response1)){ //If it's more pissed off than an obvious victim.
                        NumGrp -= 1;
                        suitableGroup.Add(p);
                        if (NumGrp <= 0){
                            break;
                        }
                    }
                }
            }
        }
        Debug.Log("Call to arms made ");
        Raid raid = new Raid(chosenPerson, suitableGroup);

        Debug.Log("People recruited: " + suitableGroup.Count);
        //Launch Sequence on Leader:
        Context con = new Context();
        con.SetObject("Target", targetBase);
        con.SetObject("TargetPos", targetBase.transform.position);
        // Origin is the event's Target, not its Starter. The sequence receives the entity the
        // event was raised against.
        con.SetObject("Origin", Target);

        ((ArtificialController)(chosenPerson.controller)).TakeLongTermGoal(new LongTermGoal(LTGoal, con), true);
    }

    void ResourceEffect(){

    }

    /// <summary>
    /// Pushes the InfoTranslated info piece to everyone within Distance of Starter. It does nothing
    /// if the ID does not resolve to a template.
    /// </summary>
    void LocalEffect(){ //Add the infopiece to everyone around
        List<Person> people = Core.Main.GetPeopleInRadius(Starter.transform.position, Distance);
        InfoPiece infoT = DatabaseCollection.Main.infoTemplates.GetInfoPieceFromID(InfoTranslated);
        if (infoT == null){
            return;
        }
        foreach (Person p in people){
            p.PushInfoPiece(infoT);
        }
    }

    /// <summary>
    /// Station events sit at the starter. Raids sit at the starter while phase is 0 and at the
    /// target after that. All other types return the origin.
    /// </summary>
    public Vector2 GetPosition(){
        if (Type == EventType.Station){
            return Starter.transform.position;
        }
        if (Type == EventType.Raid){
            if (phase == 0){ //At Starter
                return Starter.transform.position;
            }
            else{ //At Target
                return Target.transform.position;
            }
        }
        return Vector2.zero;
    }

    public bool CheckIfFinished(){
        return Finished;
    }

    /// <summary>
    /// Once the game time passes TimeFinishes the event is finished: it moves from ActiveEvents to
    /// ArchivedEvents and its OnFinishSequence runs.
    /// </summary>
    public void Update(float time){
        if (!Finished && GlobalTime.Main.GTime >= TimeFinishes){
            Finished = true;
            EventManager.Main.ActiveEvents.Remove(this);
            EventManager.Main.ArchivedEvents.Add(this);
            if (OnFinishSequence != null && OnFinishSequence != ""){
                SequenceFactory.GetSequenceByID(OnFinishSequence, new Context(), PlayerController.Main.person)?.Launch();
            }
        }
    }
}

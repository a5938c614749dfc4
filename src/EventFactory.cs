using UnityEngine;


public class EventFactory : MonoBehaviour
{
    private static EventFactory _Main;

    /// <summary>
    /// Lazily finds the scene instance on first access. It is null if no EventFactory exists in the
    /// scene.
    /// </summary>
    public static EventFactory Main{
        get{
            if (_Main == null){
                _Main = MonoBehaviour.FindObjectOfType<EventFactory>();
            }
            return _Main;
        }
    }
    /// <summary>
    /// Starts at -20 so the first raid can be generated when GTime is just above 0.
    /// </summary>
    float LastRaidGenerated = -20;
    /// <summary>
    /// Builds an event from a template, registers it as active and activates it straight away.
    /// Returns null when a raid is throttled.
    /// </summary>
    public Event GenerateEvent(EventTemplate temp, Entity starter, Entity target){
        Debug.Log("generating event");
        if (temp.Type == Event.EventType.Raid){
            // At most one raid per 20 units of global time. For example, after a raid at GTime 50,
            // raid requests fail until GTime is above 70. Other event types are never throttled.
            if (GlobalTime.Main.GTime - LastRaidGenerated > 20){
                LastRaidGenerated = GlobalTime.Main.GTime;
            }
            else{
                return null;
            }
        }

        Event ev = new Event();
        ev.ID = temp.ID;
        ev.Name = temp.Name;
        ev.Type = temp.Type;
        ev.Description = temp.Description;
        ev.Duration = temp.Duration;
        ev.Starter = starter;
        ev.Target = target;
        ev.ReactionPlayer = temp.ReactionPlayer;
        ev.Priority = temp.Priority;

        ev.InfoTranslated = temp.InfoTranslated;
        ev.OriginTags = temp.OriginTags;
        ev.ReactionAI = temp.ReactionAI;
        ev.SequenceToLaunch = temp.SequenceToLaunch;
        ev.Modifiers = temp.Modifiers;
        ev.Distance = temp.Distance;
        ev.Tags = temp.Tags;
        ev.TargetTags = temp.TargetTags;
        ev.SpecialTags = temp.SpecialTags;
        ev.SpecialTags2 = temp.SpecialTags2;
        ev.source = temp.source;
        ev.response1 = temp.response1;
        ev.response2 = temp.response2;
        ev.LTGoal = temp.LTGoal;
        ev.OnFinishSequence = temp.OnFinishSequence;
        ev.TimeStarted = GlobalTime.Main.GTime;
        ev.TimeFinishes = ev.TimeStarted + ev.Duration;
        if (starter != null){
            starter.currentEvents.Add(ev); //Entity.DependentUpdate ends it.
        }
        // The event is added to ActiveEvents before OnActivate runs, so it stays listed even when
        // raid preparation bails out early.
        EventManager.Main.ActiveEvents.Add(ev); //Add to active events.
        ev.OnActivate();
        // Only priority 2 and above raise an urgent marker.
        if (ev.Priority > 1){
            UrgentEventMarker.Main.PushEvent(ev);
        }
        return ev;
    }
}

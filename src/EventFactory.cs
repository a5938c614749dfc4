/*
 * Builds a live Event from an EventTemplate and registers it with its starter and with
 * EventManager before activating it. Raids are throttled to at most one per 20 units of game time,
 * and a refused raid returns null, so callers must handle a null result.
 */
using UnityEngine;


public class EventFactory : MonoBehaviour
{
    private static EventFactory _Main;

    public static EventFactory Main{
        get{
            if (_Main == null){
                _Main = MonoBehaviour.FindObjectOfType<EventFactory>();
            }
            return _Main;
        }
    }
    /// <summary>
    /// Starts at -20, so the first raid is allowed once GTime exceeds 0. At GTime 0 the gap is
    /// exactly 20, which fails the strict test.
    /// </summary>
    float LastRaidGenerated = -20;
    public Event GenerateEvent(EventTemplate template, Entity starter, Entity target){
        Debug.Log("generating event");
        if (template.Type == Event.EventType.Raid){
            if (GlobalTime.Main.GTime - LastRaidGenerated > 20){
                LastRaidGenerated = GlobalTime.Main.GTime;
            }
            else{
                return null;
            }
        }

        Event ev = new Event();
        ev.ID = template.ID;
        ev.Name = template.Name;
        ev.Type = template.Type;
        ev.Description = template.Description;
        ev.Duration = template.Duration;
        ev.Starter = starter;
        ev.Target = target;
        ev.ReactionPlayer = template.ReactionPlayer;
        ev.Priority = template.Priority;

        ev.InfoTranslated = template.InfoTranslated;
        ev.OriginTags = template.OriginTags;
        ev.ReactionAI = template.ReactionAI;
        ev.SequenceToLaunch = template.SequenceToLaunch;
        ev.Modifiers = template.Modifiers;
        ev.Distance = template.Distance;
        ev.Tags = template.Tags;
        ev.TargetTags = template.TargetTags;
        ev.SpecialTags = template.SpecialTags;
        ev.SpecialTags2 = template.SpecialTags2;
        ev.source = template.source;
        ev.response1 = template.response1;
        ev.response2 = template.response2;
        ev.LTGoal = template.LTGoal;
        ev.OnFinishSequence = template.OnFinishSequence;
        ev.TimeStarted = GlobalTime.Main.GTime;
        // With TimeStarted 100 and Duration 30, the event finishes once GTime reaches 130, which
        // Event.Update checks.
        ev.TimeFinishes = ev.TimeStarted + ev.Duration;
        if (starter != null){
            starter.currentEvents.Add(ev); //Entity.DependentUpdate ends it.
        }
        EventManager.Main.ActiveEvents.Add(ev); //Add to active events.
        // Activation runs only after the event is already in ActiveEvents and in the starter's
        // list.
        ev.OnActivate();
        if (ev.Priority > 1){
            UrgentEventMarker.Main.PushEvent(ev);
        }
        return ev;
    }
}

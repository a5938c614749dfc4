/*
 * Keeps the lists of running and finished events and converts the running ones to and from JSON
 * strings for saving. Archived events are not part of the save.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventManager : MonoBehaviour
{
    public List<Event> ActiveEvents;
    public List<Event> ArchivedEvents;

    private static EventManager _Main;
    public static EventManager Main{
        get{
            if (_Main == null){
                _Main = FindObjectOfType<EventManager>();
            }
            return _Main;
        }
    }

    public List<string> GetSerialization(){
        Debug.Log("Saving events");
        List<string> EventSerializations = new List<string>();
        foreach (Event ev in ActiveEvents){
            EventSerializations.Add(JsonUtility.ToJson(new Event.EventSerialization(ev)));
            Debug.Log("Saving " + ev.ID);
        }
        return EventSerializations;
    }

    public void LoadFromSerialization(List<string> evs){
        ActiveEvents.Clear();
        foreach (string ev in evs){
            Debug.Log("Loading " + ev);
            // Each string becomes an EventSerialization and then an Event, which looks up Starter
            // and Target by name in Core.Main.Entities, so those entities must be registered
            // first. OnActivate is not run again.
            ActiveEvents.Add( new Event(JsonUtility.FromJson<Event.EventSerialization>(ev)));
        }
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }
}

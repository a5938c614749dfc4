/*
 * One row of the event list. Initialize fills its two texts from an event and records the row's
 * position. OnThisChosen reports that position to the owning EventWindow.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class EventTabMenuRepresentation: MonoBehaviour
{
    public Text Name;
    public Text Description;

    public EventWindow Main;
    public Event Target;

    public int Index;

    void Start()
    {
        
    }


    void Update()
    {
        
    }

    public void Initialize(Event ev, int index)
    {
        Target = ev;
        Name.text = ev.Name;
        // The description names the starter: a SpaceBase gives its own Name, any other starter
        // gives its object name, and no starter marks the event as global.
        if (ev.Starter != null)
        {
            if (ev.Starter is SpaceBase)
            {
                Description.text = (ev.Starter as SpaceBase).Name;
            }
            else
            {
                Description.text = ev.Starter.name;
            }
        }
        else
        {
            Description.text = "<color=#f5d016>Global</color>";
        }
        // Only a priority above 5 adds the marker, so a priority of exactly 5 gets none.
        if(ev.Priority > 5)
        {
            Description.text += " <color=#fe2603>(I)</color>";
        }

        Index = index;
    }

    public void OnThisChosen ()
    {
        Main.OnChosenIndex(Index);
    }
}

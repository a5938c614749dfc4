/*
 * Tracks research per technology through a scene-wide singleton found on first access. TechMap
 * indexes the database's technology templates by ID, and UpdatePool splits techs whose conditions
 * pass into Researched, when their research is complete, or CurrentPool otherwise. AddResearch
 * adds progress, and on completion fires a global event once, records the tech as researched and
 * rebuilds the pool; CheckTech answers whether an ID has been researched.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TechProgress : MonoBehaviour
{
    private static TechProgress _main;

    public static TechProgress Main
    {
        get
        {
            if (_main == null)
                _main = FindObjectOfType<TechProgress>();
            return _main;
        }
    }

    public float Progress;
    /// <summary>
    /// Built from DatabaseCollection.Main.techBase.Templates; two templates with the same ID make
    /// Dictionary.Add throw.
    /// </summary>
    public Dictionary<string,Technology> TechMap; // Tech ID thtough tech
    public List<Technology> CurrentPool;
    public List<Technology> Researched;
    // Start is called before the first frame update
    void Start()
    {
        ReloadTechMap();
    }

    public void ReloadTechMap(string loc = "")
    {
        // The map is rebuilt from scratch, and the pool recomputed from it.
        TechMap = new Dictionary<string, Technology>();
        foreach (var t in DatabaseCollection.Main.techBase.Templates)
        {
            TechMap.Add(t.ID, t);
        }
        UpdatePool();
    }

    /// <summary>
    /// Researched is never cleared; a finished tech is added to it once.
    /// </summary>
    void UpdatePool()
    {
        // Techs whose conditions fail end up in neither list; techs completed here join Researched
        // without firing a tech event.
        CurrentPool.Clear();
        foreach (Technology t in TechMap.Values)
        {
            if (t.CheckConditions() && t.ResearchDone >= t.ResearchNeeded && !Researched.Contains(t))
            {
                Researched.Add(t);
            }
            else if(t.CheckConditions() && !Researched.Contains(t) && !CurrentPool.Contains(t))
            {
                CurrentPool.Add(t);
            }
        }
    }

    /// <summary>
    /// Returns true when the tech completes and also when the ID is unknown; reaching exactly
    /// ResearchNeeded counts as complete.
    /// </summary>
    public bool AddResearch(string TechName, float quantity)
    {
        // With ResearchNeeded 100 and 90 done, adding 10 reaches 100 and completes the tech.
        if (TechMap.Keys.Contains(TechName))
        {
            TechMap[TechName].ResearchDone += quantity;
            if (TechMap[TechName].ResearchDone >= TechMap[TechName].ResearchNeeded)
            {
                CurrentPool.Remove(TechMap[TechName]);
                if (!Researched.Contains(TechMap[TechName]))
                {
                    InvokeTechEvent(TechMap[TechName]);
                    Researched.Add(TechMap[TechName]);
                }
                // Rebuilding the pool re-checks every tech's conditions after this one is marked
                // researched.
                UpdatePool();
                return true;
            }
            else
                return false;
        }
        return true;
    }

    /// <summary>
    /// Announces a finished tech as a global event of priority 10 with ID "tech_event_" plus the
    /// tech ID and no starter or target.
    /// </summary>
    public void InvokeTechEvent(Technology tech)
    {
        var ev = new EventTemplate();
        ev.ID = "tech_event_" + tech.ID;
        ev.Description = tech.Description;
        ev.Type = Event.EventType.Global;
        ev.Name = tech.Name + " researched";
        ev.Priority = 10;
        EventFactory.Main.GenerateEvent(ev, null, null);
    }

    /// <summary>
    /// Unlike the string overload, this returns false once the tech is complete and true while
    /// research remains.
    /// </summary>
    public bool AddResearch(Technology tech, float quantity)
    {

        tech.ResearchDone += quantity;
        if (tech.ResearchDone >= tech.ResearchNeeded)
        {

            CurrentPool.Remove(tech);
            if (!Researched.Contains(tech))
            {
                InvokeTechEvent(tech);
                Researched.Add(tech);
            }
            UpdatePool();
            return false;
        }
        else
            return true;
    }

    /// <summary>
    /// Unknown IDs count as not researched.
    /// </summary>
    public bool CheckTech(string TechName)
    {
        if (TechMap.Keys.Contains(TechName) && Researched.Contains(TechMap[TechName]))
        {
            return true;
        }
        return false;
    }
}

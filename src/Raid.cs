/*
 * Group of people following a leader. Membership is kept in a list and mirrored in each person's
 * CurrentRaid, and non-leader AI members who join are switched to a RaidMode that follows the
 * leader's ship. Attack requests are relayed to every non-leader member whose AI is currently in
 * RaidMode, and Disband returns AI members to an idle mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class Raid 
{
    public enum RaidOrder
    {
        Attack,
        Move,
        Stop
    }
    public enum RaidBehavior
    {
        Passive,
        Agressive,
        Protective
    }
    public Person Leader;
    public List<Person> people = new List<Person>();
    /// <summary>
    /// The leader is set before members are added so AddPerson can skip the leader and aim RaidMode
    /// at the leader's ship; the passed list is copied, not kept.
    /// </summary>
    public Raid(Person Leader, List<Person> people)
    {
        this.Leader = Leader;
        this.people = new List<Person> ();
        foreach (Person p in people)
        {
            AddPerson(p);
        }
    }
    public void LeaveRaid(Person p)
    {
        if (people.Contains(p))
        {
            p.CurrentRaid = null;
            people.Remove(p);
        }
    }
    public void Attack(List<Entity> enemies)
    {
        if (enemies.Count == 0)
        { return; }
        foreach (Person p in people)
        {
            if (p != Leader)
            {
                if (p.controller is ArtificialController && (p.controller as ArtificialController).CurrentMode is RaidMode)
                {
                    // Only members within 100 units of the first enemy are told to attack the
                    // whole list.
                    if (Vector3.Distance(enemies[0].transform.position,p.controller.transform.position) < 100)
                    {
                        ((p.controller as ArtificialController).CurrentMode as RaidMode).Attack(enemies);    
                    }
                }
            }
        }
    }
    public void Attack(Entity ent)
    {
        if (ent == null)
        { return; }
        // A ship whose first passenger already belongs to this raid is ignored, so members never
        // turn on each other.
        if (ent is Ship)
        {
            if ((ent as Ship).Passengers.Passengers[0].CurrentRaid == this)
            {
                return;
            }
        }
        foreach (Person p in people)
        {
            if (p != Leader)
            {
                if (p.controller is ArtificialController )
                {
                    if((p.controller as ArtificialController).CurrentMode is RaidMode)
                    {
                        ((p.controller as ArtificialController).CurrentMode as RaidMode).Attack(ent);
                    }
                }
            }
        }
    }
    public void AddPerson(Person p)
    {
        if (p == null)
        {
            return;
        }
        if (people == null)
        {
            people = new List<Person>();
        }
        // Duplicates are not added again, but an AI member's mode is still reset to RaidMode on
        // each call.
        if (!people.Contains(p))
        {
            people.Add(p);
            p.CurrentRaid = this;


        }

        if (p == Leader)
        { return; }
        if (p.controller is ArtificialController)
        {
            (p.controller as ArtificialController).InterruptWithMode(new RaidMode(Leader.Container.HostEntity as Ship));
        }
    }
    public void Disband()
    {
        // Each AI member gets a fresh IdleMode bound to its controller before the list and the
        // leader are cleared.
        foreach (Person p in people)
        {
            p.CurrentRaid = null;
            if (p.controller is ArtificialController)
            {
                IdleMode im = new IdleMode("default");
                im.MainController = p.controller as ArtificialController;
                (p.controller as ArtificialController).InterruptWithMode(im);


            }
        }
        
        people.Clear();
        Leader = null;
    }

}

/*
 * Travels toward a destination while watching for tagged entities and fighting them. Parameters
 * are "tags#goal", with tags separated by '|'; the goal key feeds an inner TravelMode that shares
 * this Context. Outside a fight the travel is updated, and the mode completes within 10 units of
 * the aim. A vision scan runs every 11 updates and starts a BattleMode against any matches. The
 * fight is then updated until it has no enemies left.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


public class PatrolMode : ControllerMode
{
    public BattleMode battle;
    public TravelMode lcTrvl;
    public Context cont;
    public string[] LookFor;
    public string Goal;
    public int Amount = 100;
    public List<Entity> Target = new List<Entity>();
    /// <summary>
    /// Counts down each update outside a fight, and a scan fires when it drops below 0, so there
    /// are 11 updates between scans.
    /// </summary>
    private int loc_tick = 10;
    private bool isInFight = false;

    /// <summary>
    /// Text without '#' throws here because index 1 is missing. Amount is written into the shared
    /// Context as "amount".
    /// </summary>
    public PatrolMode(string pars, Context context)
    {
        LookFor = pars.Split('#')[0].Split('|');
        Goal = pars.Split('#')[1];
        cont = context;
        battle = null;
        cont.SetObject("amount", Amount);
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        lcTrvl = new TravelMode(Goal, cont);
        lcTrvl.MainController = MainController;
        lcTrvl.Initialize(controller);
    }

    public void Scan()
    {
        var seen = (MainController.GetVision());
        var vis = new List<Entity>();
        foreach (var item in seen)
        {
            foreach (var opt in LookFor)
            {
                // An entity that matches two tags is added twice.
                if (item.CheckTag(opt))
                {
                    vis.Add(item);
                }
            }
        }
        if (vis.Count > 0)
        {
            isInFight = true;
            battle = new BattleMode(vis);
            battle.MainController = MainController;
            battle.Initialize(MainController);
        }
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        if (!isInFight)
        {
            lcTrvl.UpdateMode(time);
            if (Vector2.Distance(MainController.transform.position, lcTrvl.Aim) < 10)
            {
                End(GoalCompletionStatus.Completed);
            }
            loc_tick--;
            if (loc_tick < 0)
            {
                loc_tick = 10;
                Scan();
            }
        }
        else
        {
            // A fight with no battle object left returns to travel on the next update.
            if (battle == null)
            {
                isInFight = false;
                return;
            }
            battle.UpdateMode(time);
            if (battle.Enemies.Count == 0)
            {
                battle = null;
                isInFight = false;
            }
        }
    }
}

/*
 * Runs a fight for an AI controller. Enemies come from a constructor and are tracked in a list,
 * with the nearest one chosen each update as the main target. Initialize makes an AI-piloted
 * target fight back, prepares an info piece about the battle, and builds a BattleField for
 * steering. Each UpdateMode periodically broadcasts that info. It then either fights in real time
 * or, below 20% health, flees to the nearest station while asking for mercy and dropping cargo.
 * The mode ends as Completed once no enemies remain, a target is too far or the retreat point is
 * reached.
 */
using MoonSharp.Interpreter;
using System.Collections.Generic;
using UnityEngine;

[MoonSharpUserData]
public class BattleMode : ControllerMode
{
    /// <summary>
    /// Shared context for dialog and travel. It holds "initiator", "enemy" and, once fleeing,
    /// "retreatBase".
    /// </summary>
    public Context cont = new Context();
    public List<Entity> Enemies = new List<Entity>();
    public List<Entity> Allies = new List<Entity>();
    public List<Entity> Neutrals = new List<Entity>();

    public TravelMode FleeMode;
    /// <summary>
    /// Index into Enemies of the nearest enemy, recomputed by UpdateMainEnemyInd.
    /// </summary>
    public int MainEnemyInd;

    public BattleField field;

    private bool askedForMercy = false;
    public bool askedForHelp = false;
    public float AskForHelpCoolDown = 20f;

    /// <summary>
    /// Counts update calls, not seconds, between broadcasts.
    /// </summary>
    private int infoBroadcastTimer = 20;

    private InfoPiece PieceToBroadcast = new InfoPiece();

    public BattleMode(Entity enemy)
    {
        // A null enemy ends the mode before any enemy is added.
        if (enemy == null)
        {
            End(GoalCompletionStatus.Completed);
            return;
        }
        Enemies.Add(enemy);

    }

    public BattleMode(List<Entity> enemies)
    {
        foreach (var enemy in enemies)
        {
            if (enemy == null)
            {
                // A null entry ends the mode at once. Enemies added before it stay in the list and
                // later ones are skipped.
                End(GoalCompletionStatus.Completed);
                return;
            }
            Enemies.Add(enemy);
        }

    }

 
    public void PrintEnemies()
    {
        Debug.Log("=======Enemies=====");
        foreach (var enemy in Enemies)
        {
            Debug.Log(enemy.UniqueName);
        }
        Debug.Log("===================");
    }
    public void MakePeace(Entity ent)
    {
        // Iterates over a copy so entries can be removed. Every entry with the same UniqueName is
        // removed, including duplicates.
        foreach (Entity e in Enemies.ToArray())
        {
            if (e.UniqueName == ent.UniqueName)
            {
                Enemies.Remove(e);
            }
        }
        // Clears accumulated damage so the former enemy's earlier hits no longer count toward a
        // new reaction.
        MainController.AttackMemory.Clear();
    }

    //enemies contextID now follows the syntax ID1|ID2|ID3#contextID1|Contexid2|contextID3
    public BattleMode(string pars, Context context) 
    {
        cont = context;
        // Only the part before the first "#" is read. Example: "a|b#x|y" resolves the context keys
        // "a" and "b". Keys that resolve to null are skipped.
        var parts = pars.Split("#");
        var enemies = parts[0].Split("|");
        // The null check comes after cont was set, so cont is reassigned to the fresh context.
        if (context == null)
        {
            context = new Context();
            cont = context;
        }
        foreach (var enemy in enemies)
        {
            var e = context.GetObject<Entity>(enemy);
            if (e != null)
            {
                Enemies.Add(e);

            }
        }
    }



    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        if (Enemies.Count == 0) 
        {
            // With no enemies, nothing is set up. The first UpdateMode then ends the mode because
            // Enemies is empty.
            return;
        }
        // Without an explicit initiator, this controller's person counts as the one who started
        // the fight.
        if (!cont.ContextDict.ContainsKey("initiator") && MainController.person != null)
        {
            cont.SetObject("initiator", MainController.person);
        }
        UpdateMainEnemyInd();
        var TargetShip = Enemies[MainEnemyInd];
        // An AI-piloted target is made to react to this ship, so it joins the fight in return.
        if (TargetShip is Ship && (TargetShip as Ship).Passengers.Passengers.Count > 0 && (TargetShip as Ship).Passengers.Passengers[0].controller is ArtificialController)
        {
            ((TargetShip as Ship).Passengers.Passengers[0].controller as ArtificialController).ReactToAttack(MainController.person.Container.HostEntity);
        }
        cont.SetObject("enemy", Enemies[MainEnemyInd]);
        var pers = cont.GetObject<Person>("initiator");
        if (pers != null)
        {
            // The info piece's subject is whoever started the fight and its object is the other
            // side. Example: when this person started it, the ID reads "battle_" + self + "_" +
            // enemy pilot.
            if (pers == MainController.person)
            {
                if (Enemies[0] is Ship && (Enemies[0] as Ship).Passengers.Passengers.Count > 0)
                {
                    PieceToBroadcast.ID = "battle_" + MainController.person.ToString() + "_" + (Enemies[0] as Ship).Passengers.Passengers[0].ToString();
                    PieceToBroadcast.Object = (Enemies[0] as Ship).Passengers.Passengers[0].ToString();
                    PieceToBroadcast.Subject = MainController.person.ToString();
                }
            }
            else if (Enemies[0] is Ship && (Enemies[0] as Ship).Passengers.Passengers.Contains(pers))
            {
                PieceToBroadcast.ID = "battle_" + (Enemies[0] as Ship).Passengers.Passengers[0].ToString() + "_" + MainController.person.ToString();
                PieceToBroadcast.Subject = (Enemies[0] as Ship).Passengers.Passengers[0].ToString();
                PieceToBroadcast.Object = MainController.person.ToString();
            }
            // Attitude, relation, importance, place and reaction are set whenever an initiator
            // exists, even if neither branch above filled the ID.
            PieceToBroadcast.Attitude = new EmotionalVector(0, -0.1f, -0.25f, -0.5f);
            PieceToBroadcast.DegreeOfRelation = 5;
            PieceToBroadcast.Importance = 3;
            PieceToBroadcast.Place = ((Vector2)MainController.transform.position).ToString();
            PieceToBroadcast.Reaction = "join_battle";
        }
        // Fights against an enemy more than 100 units away end immediately.
        if (Vector3.Distance(Enemies[0].transform.position, MainController.person.Container.HostEntity.transform.position) > 100f)
        {
            End(GoalCompletionStatus.Completed);
            return;
        }
        field = new BattleField(this);
        if (MainController.person.CurrentRaid != null)
        {
            // Only the raid leader pulls the whole raid into the fight.
            if (MainController.person == MainController.person.CurrentRaid.Leader)
                MainController.person.CurrentRaid.Attack(Enemies);
        }
    }

    public void Flee(float time)
    {
        // The retreat target and travel mode are created once, at the station nearest when fleeing
        // starts.
        if (FleeMode == null)
        {
            cont.SetObject("retreatBase", Core.Main.FindClosestStation(MainController.transform.position));
            FleeMode = new TravelMode("retreatBase", cont);
            FleeMode.MainController = MainController;

        }
        // The travel mode is initialised again on every call before it is advanced.
        FleeMode.Initialize(MainController);
        FleeMode.UpdateMode(time);
        // Fleeing counts as done within 15 units of the travel aim.
        if (Vector3.Distance(FleeMode.Aim, MainController.transform.position) < 15f)
        {
            End(GoalCompletionStatus.Completed);
        }
        // The first flee call asks each enemy pilot for mercy. Every later call drops all cargo.
        if (!askedForMercy)
        {
            foreach (Entity e in Enemies.ToArray())
            {
                if (e is Ship && (e as Ship).Passengers.Passengers.Count > 0)
                {
                    (e as Ship).Passengers.Passengers[0].React(DatabaseCollection.Main.treeBase.GetNodeFromID("AskForMercy").GetFirst(MainController.person));
                }

            }
            askedForMercy = true;
        }
        else
        {
            if (askedForMercy && (MainController.person.Container.HostEntity as Ship).Cargo.Items.Count > 0)
            {
                // The count is fixed before the loop, and slot 0 is dropped each time, so each
                // original stack is dropped once.
                for (int i = (MainController.person.Container.HostEntity as Ship).Cargo.Items.Count, j = 0; j < i; j++)
                {
                    (MainController.person.Container.HostEntity as Ship).Drop((MainController.person.Container.HostEntity as Ship).Cargo.Items[0], (MainController.person.Container.HostEntity as Ship).Cargo.Items[0].Quantity);
                }
            }
        }
    }

    public void UpdateMainEnemyInd()
    {
        int ind = 0;
        // Starts far above any real distance, so the first live enemy always beats it. If none
        // qualifies, index 0 is kept.
        float val = 1000000f;
        for (int i = 0; i < Enemies.Count; i++)
        {
            // Only the entry at the front of the list is checked and removed here.
            if (Enemies[0] == null)
            {
                Enemies.RemoveAt(0);
            }
        }
        for (int i = 0; i < Enemies.Count; i++)
        {
            if (Enemies[i] == null) { continue; }
            float dist = Vector3.Distance(Enemies[i].transform.position, MainController.transform.position);
            if (dist < val)
            {
                val = dist;
                ind = i;
            }
        }
        MainEnemyInd = ind;
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        if (MainController.CheckIfShipped())
        {
            // Example: from 20 the counter reaches -1 after 21 calls, then broadcasts and resets
            // to 20.
            infoBroadcastTimer--;
            if (infoBroadcastTimer < 0)
            {
                infoBroadcastTimer = 20;
                MainController.person.Container.HostEntity.BroadcastInfo(PieceToBroadcast, 20);
                // The attitude grows stronger by 1% with each broadcast.
                PieceToBroadcast.Attitude = PieceToBroadcast.Attitude * 1.01f;
                if (CheckIfScared())
                {
                    // Once scared, later broadcasts carry importance 4 instead of 3.
                    PieceToBroadcast.Importance = 4;
                }
            }
            // Stops the ship from targeting itself.
            if (Enemies.Contains(MainController.person.Container.HostEntity))
            {
                Enemies.Remove(MainController.person.Container.HostEntity);
            }
            if (!CheckIfScared())
            {
                // Background ships neither shoot nor steer in real time; fleeing still runs for
                // them.
                if (!(MainController.person.Container.HostEntity as Ship).IsBackground)
                {
                    RealTimeBattle();
                }
            }
            else
            {
                Flee(time);
            }
        }
        // Checked on every update, whether or not the ship exists.
        if (Enemies.Count == 0)
        {
            End(GoalCompletionStatus.Completed);
        }
    }

    public bool CheckIfScared()
    {
        // Persons tagged "noncomm" never flee.
        if (MainController.person.CheckTag("noncomm"))
        {
            return false;
        }
        // Scared below 20% health. Example: 15 of 100 gives 0.15, so the ship flees.
        if (((Ship)MainController.person.Container.HostEntity).CurrentHealth / ((Ship)MainController.person.Container.HostEntity).MaxHealth < 0.2f)
        {
            return true;

        }
        return false;
    }

    public void RealTimeBattle()
    {
        UpdateMainEnemyInd();
        // Calls for help once per battle. Persons tagged "noncomm" never call.
        if (!MainController.person.CheckTag("noncomm") && !askedForHelp)
        {
            askedForHelp = true;
            if (!(MainController.CurrentMode is HeistMode))
            {
                FloatUpReplicas.Main.Say(MainController.gameObject, "{OnAttack}");
                
                var peopleAround = MainController.GetPeopleAround(50);

                foreach (Person p in peopleAround)
                {
                    // The player and "noncomm" persons within 50 units are not asked. Each other
                    // pilot receives the HelpInAttack dialog carrying this battle's context.
                    if (p != PlayerController.Main.person && !p.CheckTag("noncomm"))
                    {
                        var node = DatabaseCollection.Main.treeBase.GetNodeFromID("HelpInAttack").GetFirst(MainController.person);
                        node.context = cont;
                        p.React(node);

                    }

                }
            }    
        }
        if (Enemies.Count > 0)
        {
            if (field == null)
            {
                field = new BattleField(this);
            }
            // The field's lists are rebuilt only when it has no enemies.
            if (field.Enemies.Count == 0)
            {
                field.UpdateLists(this);
            }
            // A destroyed or far (over 100 units) main target is dropped and a new one chosen. No
            // movement or firing happens that frame.
            if (Enemies[MainEnemyInd] == null)
            {
                Enemies.RemoveAt(MainEnemyInd);
                UpdateMainEnemyInd();
                return;
            }
            if (Vector2.Distance(Enemies[MainEnemyInd].transform.position, MainController.transform.position) > 100)
            {
                Enemies.RemoveAt(MainEnemyInd);
                UpdateMainEnemyInd();
                return;
            }
            MainController.LookAt(Enemies[MainEnemyInd].transform.position);
            // The away-from-enemy vector is always replaced below. If the gradient call throws,
            // the ship stays still but keeps firing.
            Vector2 vec = MainController.transform.position - Enemies[MainEnemyInd].transform.position;
            try
            {

                vec = field.GetAlignedGradient(this, 0.2f, 15, 10).normalized;

            }
            catch (System.Exception e)
            {
                vec = Vector2.zero;
            }
            if (!MainController.person.CheckTag("static"))
                MainController.Move(vec);
            // Requests fire on weapon slots 0 to 3 every frame.
            MainController.Shoot(0);
            MainController.Shoot(1);
            MainController.Shoot(2);
            MainController.Shoot(3);
        }
        else
        {
            End(GoalCompletionStatus.Completed);
        }
    }
}

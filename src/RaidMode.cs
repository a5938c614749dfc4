/*
 * Follows a target ship and joins its fights. It starts with a TravelMode toward the ship. While
 * travelling more than 15 units away, the path is replanned and re-aimed every update. If the
 * ship's first passenger's AI is in a battle, the raider takes up that fight against the same
 * enemies. A battle with no enemies left, or any non-travel mode more than 150 units from the
 * ship, switches back to travel. A missing target fails the mode and disbands the current raid,
 * and a target that later turns null completes it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RaidMode : ControllerMode
{
    ControllerMode mode;
    Ship ship;
    Context context = new Context();
    public RaidMode(Ship targ)
    {
        if (targ != null)
        {
            ship = targ;
            // The travel target is the ship's position at construction, and it is updated while
            // travelling.
            mode = new TravelMode(targ.transform.position);
            (mode as TravelMode).StopAt = 0;
        }
    }

    public override void Initialize(ArtificialController controller)
    {
        // Unity's null check also treats a destroyed ship as null. The raid is disbanded before
        // the mode fails.
        if (ship == null)
        {
            
            if (controller.person.CurrentRaid != null)
            {
                controller.person.CurrentRaid.Disband();
            }
            End(GoalCompletionStatus.Failed);
            return;
        }
        base.Initialize(controller);
        mode.MainController = MainController;
        mode.Initialize(controller);
    }

    /// <summary>
    /// Replaces whatever mode is running, including travel, with a battle against the given
    /// enemies.
    /// </summary>
    public void Attack(Entity sh)
    {
        mode = new BattleMode(sh);
        mode.MainController = MainController;
        mode.Initialize(MainController);
    }
    public void Attack(List<Entity> enemies)
    {
        mode = new BattleMode(enemies);
        mode.MainController = MainController;
        mode.Initialize(MainController);
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        if (ship == null)
        {
            End(GoalCompletionStatus.Completed);
            return;
        }
        // A battle always updates; travel only while further than 15 units away, closer the raider
        // just holds.
        if (!(mode is TravelMode) || Vector3.Distance(MainController.transform.position, ship.transform.position) > 15)
        {
            // Re-aiming happens after the replan, so the new path still leads to the previous aim
            // until the next replan.
            if (mode is TravelMode)
            {
                (mode as TravelMode).RecalculatePath();
                (mode as TravelMode).Aim = ship.transform.position;
                // This reads the first passenger, so the ship needs at least one.
                if (ship.Passengers.Passengers[0].controller is ArtificialController)
                {
                    if (((ship.Passengers.Passengers[0].controller as ArtificialController).CurrentMode is BattleMode))
                    {
                        var enemies = ((ship.Passengers.Passengers[0].controller as ArtificialController).CurrentMode as BattleMode).Enemies;
                        Attack(enemies);
                    }
                }
            }
            mode.UpdateMode(time);
        }
        if (mode is BattleMode && (mode as BattleMode).Enemies.Count == 0)
        {
            mode = new TravelMode(ship.transform.position);
            (mode as TravelMode).StopAt = 0;
            mode.Initialize(MainController);
        }
        // Beyond 150 units a battle is dropped in favour of catching up with the ship.
        if (Vector3.Distance(MainController.transform.position, ship.transform.position) > 150 && !(mode is TravelMode))
        {
            mode = new TravelMode(ship.transform.position);
            (mode as TravelMode).StopAt = 0;
            mode.Initialize(MainController);
        }
    }

}

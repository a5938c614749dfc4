/*
 * Flies the ship to item crates within 100 units and picks them up one at a time. The crate list
 * is rebuilt on start and every 11 updates: "All" takes every crate, "Resources" only crates whose
 * first item is a resource, and any other value ends the mode. The first crate's position goes
 * into the Context as "nextCrate" and drives an inner TravelMode with StopAt 0. Within 5 units
 * that crate is picked up and removed, and the next one becomes the target. The mode completes
 * when no crates remain.
 */
using System.Collections.Generic;
using UnityEngine;


public class PickupItems : ControllerMode
{
    private string PickupItem;
    private Context context;
    List<ItemCrate> crates = new List<ItemCrate>();
    TravelMode md;
    int tick_local = 10;
    public PickupItems(string s, Context cont)
    {
        PickupItem = s;
        context = cont;
    }

    void updateCrates()
    {
        if (PickupItem == "All")
        {
            // With "All", each refresh creates a new TravelMode, so the route restarts.
            // "Resources" reuses md and only re-aims it.
            crates = Core.Main.GetCratesInRadius(MainController.transform.position, 100);
            if (crates.Count > 0)
            {
                context.SetObject("nextCrate", (Vector2)crates[0].transform.position);
                md = new TravelMode("nextCrate", context);
                md.StopAt = 0;
                md.Initialize(MainController);
            }
        }
        else if (PickupItem == "Resources")
        {
            // Like "All", each refresh lists the crates around afresh.
            crates.Clear();
            foreach (var item in Core.Main.GetCratesInRadius(MainController.transform.position, 100))
            {
                // Only the first item in a crate decides whether it counts as a resource.
                if (item.Items.Items[0].itemType == ItemType.Resource)
                {
                    crates.Add(item);
                }
            }
            if (crates.Count > 0)
            {
                context.SetObject("nextCrate", (Vector2)crates[0].transform.position);
                if (md == null)
                {
                    md = new TravelMode("nextCrate", context);
                    md.StopAt = 0;
                    md.Initialize(MainController);
                }
                else
                {
                    md.Aim = crates[0].transform.position;
                    md.Initialize(MainController);
                }
            }
        }
        else
        {
            End(GoalCompletionStatus.Completed);
        }
    }


    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        updateCrates();
    }

    /// <summary>
    /// Crates only come from updateCrates, which sets up md whenever it finds any, so md exists
    /// whenever crates is non-empty here.
    /// </summary>
    public void SetNextCrateDestination()
    {
        if (crates.Count > 0)
        {
            context.SetObject("nextCrate", (Vector2)crates[0].transform.position);
            md.Aim = crates[0].transform.position;
            md.Initialize(MainController);
        }
        else
        {
            End(GoalCompletionStatus.Completed);
        }
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        tick_local--;
        if (tick_local < 0)
        {
            tick_local = 10;
            updateCrates();
        }
        if (crates.Count > 0)
        {
            if (Vector3.Distance(MainController.transform.position, crates[0].transform.position) < 5)
            {
                // The host entity is passed as a Ship; when it is not a Ship, the argument is
                // null.
                crates[0].PickUp((MainController.person.Container.HostEntity as Ship));
                crates.RemoveAt(0);
                SetNextCrateDestination();
            }
        }
        else
        {
            End(GoalCompletionStatus.Completed);
        }
        if (md != null)
        {
            // TravelMode.End clears its waypoints, so an empty list means the travel finished; the
            // crates are refreshed and the next one is targeted.
            if (md.pointsToCover.Count <= 0)
            {
                updateCrates();
                SetNextCrateDestination();
            }
            md.MainController = MainController;
            md.UpdateMode(time);
        }
    }
}

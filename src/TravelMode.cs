/*
 * Steers the controller's ship along a planned route to a target point. Initialize builds a Route
 * from the host entity to Aim. Each update turns toward the next waypoint, drops waypoints once
 * close, moves forward and replans every 7 seconds, the first time after 5. For foreground ships,
 * a 10-unit forward raycast that hits something reroutes around the obstacle; otherwise nearby
 * colliders bend the thrust away from them. The mode completes within StopAt of Aim or when the
 * waypoints run out, and it also broadcasts a random memory piece about every 200 updates.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Linq;
using MoonSharp.Interpreter;

[MoonSharpUserData]
public class TravelMode : ControllerMode
{
    public Vector2 Aim;
    /// <summary>
    /// Distance from Aim at which travel counts as arrived; 0 means travel until the route is used
    /// up.
    /// </summary>
    public float StopAt = 12;
    public List<Vector2> pointsToCover = new List<Vector2>();
    /// <summary>
    /// Fraction of the heading error passed to Rotate each update.
    /// </summary>
    public float RotationProp = 0.9f;
    float replanTimer = 5;

    private int infoBroadcastTimer = 200;

    /// <summary>
    /// "dock" reads Aim from the Context key "dock". "dock#5" also sets StopAt to 5, parsed with
    /// the invariant culture so '.' is the decimal point.
    /// </summary>
    public TravelMode (string target, Context context)
    {
        if (!target.Contains("#"))
        {
            Aim = context.GetObject<Vector2>(target);
        }
        else
        {
            var p = target.Split('#');
            Debug.Log(target + "  of length");
            Aim = context.GetObject<Vector2>(p[0]);
            StopAt = float.Parse(p[1], System.Globalization.CultureInfo.InvariantCulture);
        }
    }
    public TravelMode(Vector2 targ)
    {
        Aim = targ;
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        MoveToPoint(Aim);
    }

    /// <summary>
    /// Without a controller, or when not aboard a ship, nothing happens and the old waypoints stay.
    /// </summary>
    public virtual void MoveToPoint(Vector2 pos)
    {
        if (MainController == null) return;
        if (MainController.CheckIfShipped())
        {
            pointsToCover = new Route(MainController.person.Container.HostEntity.transform.position, pos, MainController.ConsidersColliders).Points;
            // The route's first point is dropped, so steering starts from the second point.
            pointsToCover.RemoveAt(0);
        }
    }

    public void RecalculatePath()
    {
        if (MainController.CheckIfShipped())
        {
            pointsToCover = new Route(MainController.person.Container.HostEntity.transform.position, Aim, MainController.ConsidersColliders).Points;
            pointsToCover.RemoveAt(0);
        }
    }

    public override void UpdateMode (float time)
    {
        if (MainController.CheckIfShipped())
        {
            // The timer only resets when a piece exists; with empty memory it stays negative, and
            // a broadcast happens on the first update after a piece appears.
            infoBroadcastTimer--;
            if (infoBroadcastTimer < 0)
            {
                if (MainController.person.Memory.Pieces.Count > 0)
                {
                    infoBroadcastTimer = 200;
                    var piece = MainController.person.Memory.Pieces[UnityEngine.Random.Range(0, MainController.person.Memory.Pieces.Count)];
                    MainController.person.Container.HostEntity.BroadcastInfo(piece, 20f);
                }
            }
            // A person tagged "static" never moves and never completes this mode.
            if (!MainController.person.CheckTag("static"))
            {
                replanTimer -= time;
                if (replanTimer < 0)
                {
                    replanTimer = 7;
                    RecalculatePath();
                }
                if (Vector2.Distance(MainController.transform.position, Aim) > StopAt)
                {
                    if (pointsToCover.Count > 0)
                    {
                        Vector2 next = pointsToCover[0];
                        // The arrival radius is 0.7 units when time equals the frame delta and
                        // grows with their ratio: with time 0.04 and deltaTime 0.02 it is 1.4.
                        if (Vector2.Distance(MainController.transform.position, next) < (0.7f * time / Time.deltaTime))
                        {
                            pointsToCover.RemoveAt(0);
                        }
                        else
                        {
                            // SignedAngle gives the turn in degrees from the current heading to
                            // the waypoint; with RotationProp 0.9, a 40 degree error becomes
                            // Rotate(36).
                            MainController.Rotate(Vector2.SignedAngle(MainController.transform.up, (Vector3)pointsToCover[0] - MainController.transform.position) * RotationProp);

                            if (!MainController.person.Container.HostEntity.IsBackground)
                            {
                                // Ray is sent along the path to avoid collisions
                                var hits = new List<RaycastHit2D>();
                                var filter = new ContactFilter2D();
                                filter.SetLayerMask(MainController.ConsidersColliders);
                                if (Physics2D.Raycast(MainController.transform.position, MainController.transform.up, filter, hits, 10f) > 0)
                                {
                                    // The detour point is offset from the hit along the surface
                                    // tangent by the obstacle's CircleCollider2D radius plus 10,
                                    // so the hit object needs that collider. The new route keeps
                                    // its first point, and the ship does not move this update.
                                    var nPos = hits[0].point + (hits[0].collider.GetComponent<CircleCollider2D>().radius + 10f) * Vector2.Perpendicular(hits[0].normal);
                                    pointsToCover = new Route(nPos, Aim, MainController.ConsidersColliders).Points;
                                }
                                else
                                {
                                    // Colliders around add repulsive forces from other objects in the way
                                    var colliders = MainController.GetCollidersAround(10f);
                                    // To calculate the local force
                                    if (colliders.Count > 0)
                                    {
                                        Vector2 force = Vector2.zero;
                                        foreach (var item in colliders)
                                        {
                                            // Each nearby point adds a vector toward itself
                                            // weighted by exp(5 - distance): at distance 5 the
                                            // weight is 1, at 10 about 0.007, at 0 about 148.
                                            force += (item - (Vector2)MainController.transform.position).normalized * Mathf.Exp(5f - (item - (Vector2)MainController.transform.position).magnitude);
                                        }
                                        // The summed force is expressed in the ship's frame: x
                                        // along right and y along up.
                                        Vector2 localForce = new Vector2(Vector2.Dot(force, MainController.transform.right), Vector2.Dot(force, MainController.transform.up));
                                        // The average force is subtracted from straight ahead, so
                                        // thrust bends away from nearby colliders. A force that
                                        // exactly cancels forward normalizes to zero.
                                        MainController.Move((Vector2.up - localForce / colliders.Count).normalized);
                                    }
                                    else
                                    {
                                        MainController.Move(Vector2.up);
                                    }
                                }
                            }
                        }
                        // Checked only in an update that starts with waypoints left; passing the
                        // route's last point, the goal itself, also completes, so a StopAt of 0 ends.
                        if (pointsToCover.Count == 0 || Vector2.Distance(MainController.transform.position, Aim) < StopAt)
                        {
                            End(GoalCompletionStatus.Completed);
                        }
                    }
                }
                else
                {
                    // Already within StopAt when the update starts, the mode completes without
                    // moving.
                    End(GoalCompletionStatus.Completed);
                }
            }
        }
    }

    /// <summary>
    /// Clearing the waypoints lets owners that watch pointsToCover, such as crate pickup, see that
    /// the travel ended.
    /// </summary>
    public override void End(GoalCompletionStatus status)
    {
        pointsToCover.Clear();
        base.End(status);
    }
}

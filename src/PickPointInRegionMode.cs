/*
 * Picks a uniformly random point within a radius of a centre, stores it as "point_found" and
 * completes at once. The centre can be literal, as in "x#y#radius", or read from the Context, as
 * in "key#radius". With any other number of parts both centre and radius stay zero and the pick is
 * the origin.
 */
using UnityEngine;
using System;


public class PickPointInRegionMode : ControllerMode
{
    private Context context;
    private Vector2 pt;
    private float radius;

    public PickPointInRegionMode(string pars, Context cnt)
    {
        context = cnt;
        var p = pars.Split('#');
        if (p.Length == 3)
        {
            pt = new Vector2(float.Parse(p[0]), float.Parse(p[1]));
            radius = float.Parse(p[2]);
        }
        if (p.Length == 2)
        {
            pt = context.GetObject<Vector2>(p[0]);
            radius = float.Parse(p[1]);
        }
    }

    public override void Initialize(ArtificialController controller)
    {
        // With centre (5,5) and radius 10, the pick lands somewhere within 10 units of (5,5).
        var pick = UnityEngine.Random.insideUnitCircle * radius + pt;
        context.SetObject("point_found", pick);
        base.Initialize(controller);
        End(GoalCompletionStatus.Completed);
    }

}

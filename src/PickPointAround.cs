/*
 * Picks a uniformly random point within radius of a Vector2 read from the Context, stores it as
 * "point_found" and completes at once. Parameters are "key#radius"; any other number of parts
 * leaves both centre and radius at zero, so the pick is the origin.
 */
using UnityEngine;
using System;


public class PickPointAround : ControllerMode
{
    private Context context;
    private Vector2 pt;
    private float radius;

    public PickPointAround(string pars, Context cnt)
    {
        context = cnt;
        var p = pars.Split('#');
        if (p.Length == 2)
        {
            pt = cnt.GetObject<Vector2>(p[0]);
            radius = float.Parse(p[1]);
        }
    }

    public override void Initialize(ArtificialController controller)
    {
        var pick = UnityEngine.Random.insideUnitCircle * radius + pt;
        context.SetObject("point_found", pick);
        base.Initialize(controller);
        End(GoalCompletionStatus.Completed);
    }

}

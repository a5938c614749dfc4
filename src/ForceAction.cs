/*
 * Entity action that runs the base step, then applies a fixed force to the sender over the given
 * time.
 */
using UnityEngine;

public class ForceAction : EntityAction
{
    public Vector2 Force;
    public ForceAction(Vector2 force)
    {
        Force = force;
    }
    public override void Execute(float time , Entity sender)
    {
        base.Execute(time,sender);
        sender.AddForce(Force , time);
    }
}

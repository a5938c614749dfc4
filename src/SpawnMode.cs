/*
 * Spawns the entity described by Args through EntityFactory two units ahead of the controller
 * along its up axis, passing 0 as the last argument, and completes immediately. Kill and End only
 * forward to the base class.
 */
using UnityEngine;
using MoonSharp.Interpreter;

[MoonSharpUserData]
public class SpawnMode : ControllerMode
{

    private string Args;
    private Context context;
    public SpawnMode(string args, Context cont)
    {
        Args = args;
        context = cont;
    }

    public override void Kill()
    {
        base.Kill();
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        EntityFactory.Main.GetFromString(Args, MainController.transform.position + MainController.transform.up * 2, 0);
        End(GoalCompletionStatus.Completed);
    }

    public override void End(GoalCompletionStatus status)
    {
        base.End(status);
    }


}

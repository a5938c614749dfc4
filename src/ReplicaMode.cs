/*
 * Shows Args as a floating line of speech above the controller's object through FloatUpReplicas
 * and completes at once on initialization. Kill and End only forward to the base class.
 */
using UnityEngine;
public class ReplicaMode : ControllerMode
{

    private string Args;
    private Context context;
    public ReplicaMode(string args, Context cont)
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
        FloatUpReplicas.Main.Say(MainController.gameObject, Args);
        End(GoalCompletionStatus.Completed);
    }

    public override void End(GoalCompletionStatus status)
    {
        base.End(status);
    }


}

/*
 * Waits for a number of seconds parsed with the invariant culture from Args, counting down by the
 * time passed to each update. It completes once the count drops below zero, so "2.5" ends on the
 * first update after 2.5 seconds have passed. Text that cannot be parsed throws in the
 * constructor.
 */
using UnityEngine;

public class WaitMode : ControllerMode
{

    private string Args;
    private Context context;
    private float timeLeft = 1;
    public WaitMode(string args, Context cont)
    {
        Args = args;
        context = cont;
        timeLeft = float.Parse(args, System.Globalization.CultureInfo.InvariantCulture);
    }

    public override void Kill()
    {
        base.Kill();
    }

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
    }

    public override void UpdateMode(float time)
    {
        base.UpdateMode(time);
        timeLeft -= time;
        if (timeLeft < 0)
        {
            End(GoalCompletionStatus.Completed);
        }
    }

    public override void End(GoalCompletionStatus status)
    {
        base.End(status);
    }


}

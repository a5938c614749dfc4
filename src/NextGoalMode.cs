/*
 * Moves on to the next goal step by clearing the current mode, incrementing the step and following
 * the goal again.
 */
using UnityEngine;

public class NextGoalMode : ControllerMode
{

    public override void Initialize(ArtificialController controller)
    {
        base.Initialize(controller);
        MainController.CurrentMode = null;
        MainController.Goal.currentStep++;
        MainController.FollowNewGoal();
    }
}

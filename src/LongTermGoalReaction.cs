/// <summary>
/// A DecisionReaction whose Act only runs the base class's Act.
/// </summary>
public class LongTermGoalReaction : DecisionReaction
{
    public override void Act(Person chooser, Context context)
    {
        base.Act(chooser, context);
    }
}

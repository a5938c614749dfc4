/// <summary>
/// Goal outcomes; an unset status reads as Completed, because that member is zero-valued.
/// </summary>
public enum GoalCompletionStatus
{
	Completed,
	Interrupted,
	Postponed,
	Failed
}

/// <summary>
/// Quest states; an unset field defaults to NotTaken, the zero-valued first member.
/// </summary>
public enum QuestState
{
	NotTaken,
	Taken,
	Failed,
	Completed,
	Rewarded
}

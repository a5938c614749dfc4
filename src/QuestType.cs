/// <summary>
/// Quest kinds; an unset field defaults to Delivery, the zero-valued first member.
/// </summary>
public enum QuestType
{
	Delivery,
	Kill,
	Protect,
	Sequence
}

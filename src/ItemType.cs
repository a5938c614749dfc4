/// <summary>
/// Item categories; an unset field defaults to Misc, the zero-valued first member.
/// </summary>
public enum ItemType
{
	Misc,
	Equipment,
	Resource,
	Quest,
	Garbage
}

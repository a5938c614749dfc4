/// <summary>
/// Space base module purposes; an unset field defaults to Trading, the zero-valued member.
/// </summary>
public enum SpaceBaseModulePurpose
{
	Trading,
	Military,
	Piracy,
	Science,
	Charity
}

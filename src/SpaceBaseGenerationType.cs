/// <summary>
/// Space base generation types; an unset field reads as Default, the zero-valued member.
/// </summary>
public enum SpaceBaseGenerationType
{
	Default,
	Octogenal,
	Linear,
	NonLinear,
	Centered
}

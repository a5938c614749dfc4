/// <summary>
/// Weapon charge modes; an unset field defaults to None, the zero-valued first member.
/// </summary>
public enum WeaponChargeType
{
	None,
	Linear,
	Exponential
}

/// <summary>
/// Weapon kinds; an unset field defaults to Ray, the zero-valued first member.
/// </summary>
public enum WeaponType
{
	Ray,
	Kinetic,
	Gravitational,
	Shrapnel,
	Cluster,
	Special
}

/// <summary>
/// Equipment categories; an unset field defaults to Engine, the zero-valued first member.
/// </summary>
public enum EquipmentType
{
	Engine,
	Weapon,
	Radar,
	ShieldGenerator,
	ServiceDroid,
	Turrets,
	Accessories
}

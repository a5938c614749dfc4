/// <summary>
/// Space base module kinds; an unset field defaults to Command, the zero-valued member.
/// </summary>
public enum SpaceBaseModuleType
{
	Command,
	Science,
	Weapon,
	Storage,
	Population,
	EquipmentShop,
	Upgrade,
	Market,
	Stealth,
	Harbour,
	ElPlant,
	Hangar,
	MePlant,
	FoPlant,
	WaPlant,
	LuPlant,
	CoPlant,
	FuPlant
}

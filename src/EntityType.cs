/// <summary>
/// Entity categories; an unset field defaults to Decoration, the zero-valued first member.
/// </summary>
public enum EntityType
{
	Decoration,
	Ship,
	Station,
	Background,
	MobBase,
	InteractOnlyEntity,
	SpaceBaseSpot,
	SpaceGate,
	AuroraRoad,
	Other
}

/// <summary>
/// Controller mode names; an unset field defaults to Idle, the zero-valued first member.
/// </summary>
public enum ControllerModeType
{
	Idle,
	Battle,
	LookForShip,
	Travel,
	Buy,
	Sell,
	Upgrade,
	Repair,
	WaitForTime,
	WaitForAction,
	FollowShip,
	PickUpCrate,
	DropCrate,
	SendNodeToItself,
	FindStation,
	Heist,
	WanderAndSearch,
	PickPointInRegion,
	Spawn,
	Replica,
	EndRaidWithGoal,
	Patrol,
	PickPointAround
}

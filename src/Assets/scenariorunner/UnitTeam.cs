/// <summary>
/// Computer marks units loaded from an enemy; Player marks the player's.
/// </summary>
public enum UnitTeam
{
	Player,
	Computer
}

public enum UnitTeam
{
	Player,
	Enemy
}

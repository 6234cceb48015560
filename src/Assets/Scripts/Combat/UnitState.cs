public enum UnitState
{
	Idle,
	// a unit that only tests where units may be placed
	PlacementTest,
	Dead
}

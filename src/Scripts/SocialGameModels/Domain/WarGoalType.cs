/// <summary>
/// Chooses what WarData.TrackResourceDrop counts toward the goal.
/// </summary>
public enum WarGoalType
{
	Towers,
	Castle,
	Metal
}

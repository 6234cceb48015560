using System.Collections.Generic;

// A war between two users: the first to reach goalCount of its goal wins. The player is uid1.
public class WarData
{
	public WarGoalType goalType;
	public int goalCount;
	public int uid1Count;
	public int uid2Count;
	public string uid1;
	public string uid2;

	private HashSet<int> _countedUnits = new HashSet<int>();

	// moves the attacker's count toward the goal: towers destroyed, the castle, or metal dropped
	public void TrackResourceDrop(RtsUnit unit, ResourceBase resource, double amount)
	{
		UnitType unitType = unit.unitProperties.unitType;
		if (goalType == WarGoalType.Metal && resource.resourceName == "Metal")
		{
			uid1Count += (int)amount;
		}
		else if ((goalType == WarGoalType.Towers && unitType == UnitType.ArcherTower || goalType == WarGoalType.Castle && unitType == UnitType.Castle)
			&& _countedUnits.Add(unit.unitId))
		{
			uid1Count++;
		}
	}
}

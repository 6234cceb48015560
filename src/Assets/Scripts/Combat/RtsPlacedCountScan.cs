using UnityEngine;
using System;

public static class RtsPlacedCountScan
{
	// each unit type's placed count, counted again from the scenario's player units
	public static void ScanScenario(Scenario scenario)
	{
		foreach (UnitType type in (UnitType[])Enum.GetValues(typeof(UnitType)))
		{
			int placed = 0;
			foreach (RtsUnit unit in scenario.allUnits)
			{
				if (unit.unitTeam == UnitTeam.Player && unit.isAlive && unit.unitProperties.unitType == type)
				{
					placed++;
				}
			}
			PrefabReference.GetReference<Resource>("Resource/" + type).placedCount = placed;
		}
	}
}

using UnityEngine;

public static class ScenarioFactory
{
	// the player's base, with its structures, under the registered scenario root
	public static Scenario LoadPlayerBase()
	{
		Transform root = RegisteredGameobjects.GetGameObjectByName(RegisteredGameObjectNames.ScenarioRootTransform).transform;
		Scenario scenario = PrefabReference.GetInstance<Scenario>("Scenarios/PlayerBase", root);
		Scenario.activeScenario = scenario;

		foreach (ScenarioUnit start in scenario.startingUnits)
		{
			scenario.AddUnit(start.unit, UnitTeam.Player, start.tile);
		}

		scenario.state = ScenarioState.BattlePrep;
		return scenario;
	}
}

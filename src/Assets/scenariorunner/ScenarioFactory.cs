using UnityEngine;
using System;
using System.Collections.Generic;

public static class ScenarioFactory
{
	// an attacker of the player's base whose revenge the base hasn't offered yet
	public static UserData baseAttacker;

	static Scenario NewScenario(string name)
	{
		Transform root = RegisteredGameobjects.GetGameObjectByName(RegisteredGameObjectNames.ScenarioRootTransform).transform;
		Scenario scenario = PrefabReference.GetInstance<Scenario>("Scenarios/Scenario", root);
		scenario.name = name;
		return scenario;
	}

	// the player's base, with its structures, under the registered scenario root
	public static Scenario LoadPlayerBase()
	{
		if (Scenario.activeScenario != null)
		{
			Scenario.activeScenario.DoDestroy();
		}

		Scenario scenario = NewScenario("PlayerBase");
		Scenario.activeScenario = scenario;

		foreach (ScenarioUnit start in scenario.startingUnits)
		{
			scenario.AddUnit(start.unit, UnitTeam.Player, start.tile);
		}
		// every troop is home, also one that was placed in a battle the game stopped in
		RtsPlacedCountScan.ScanScenario(scenario);

		scenario.currentCommonUI.ShowBottomUIButtons();
		if (baseAttacker != null)
		{
			ShowRevengeButton(scenario);
		}
		scenario.state = ScenarioState.BattlePrep;
		return scenario;
	}

	// the player's base offers revenge on its attacker
	public static void ShowRevengeButton(Scenario playerBase)
	{
		playerBase.enemyUser = baseAttacker;
		baseAttacker = null;
		Rendering.Show(playerBase.GetComponentInChildren<RevengeBattleButton>().transform);
	}

	// a battle against an enemy's base, loading from the server
	public static Scenario CreateScenario(ScenarioInitOptions options)
	{
		Scenario scenario = NewScenario("EnemyBase");
		scenario.fromPanel = options.fromPanel;
		scenario.playerIsAttacking = true;

		if (options.showImmediately)
		{
			if (Scenario.activeScenario != null)
			{
				Scenario.activeScenario.DoDestroy();
			}
			UIMovablePanel panel = scenario.GetComponent<UIMovablePanel>();
			panel.ForceHideAllPanels();
			panel.Show();
		}

		EnemyApi api = new EnemyApi();
		api.callback = delegate(ApiResponse response) { OnEnemyLoaded(scenario, response, options.onScenarioLoaded); };
		api.GetEnemy(options.type == ScenarioType.SpecificEnemyBase ? options.ownerId : string.Empty);
		return scenario;
	}

	// a battle against a scenario that the server holds by name
	public static Scenario AttackNamedScenario(string name)
	{
		return CreateScenario(new ScenarioInitOptions() { type = ScenarioType.SpecificEnemyBase, ownerId = name, showImmediately = true });
	}

	static void OnEnemyLoaded(Scenario scenario, ApiResponse response, Action<Scenario> onScenarioLoaded)
	{
		if (scenario == null)
		{
			return;
		}

		if (!response.success)
		{
			scenario.state = ScenarioState.LoadingError;
		}
		else
		{
			Dictionary<string, object> enemy = (Dictionary<string, object>)JsonHelper.Deserialize(response.dataString);
			scenario.enemyUser = UserDataFactory.FromDictionary((Dictionary<string, object>)enemy["user"]);
			foreach (object unitObj in (List<object>)enemy["units"])
			{
				Dictionary<string, object> unit = (Dictionary<string, object>)unitObj;
				RtsUnit prefab = PrefabReference.GetReference<RtsUnit>("RtsUnit/" + unit["type"]);
				scenario.AddUnit(prefab, UnitTeam.Computer, new Vector2((float)(double)unit["x"], (float)(double)unit["y"]));
			}
			if (enemy.ContainsKey("war"))
			{
				scenario.warData = WarDataFactory.FromDictionary((Dictionary<string, object>)enemy["war"]);
			}
			scenario.OnBattleLoaded();
		}

		if (onScenarioLoaded != null)
		{
			onScenarioLoaded(scenario);
		}
	}
}

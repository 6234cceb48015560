using UnityEngine;
using System.Collections.Generic;

public delegate void ScenarioStateChangeHandler();

public class Scenario : MonoBehaviour
{
	public static Scenario activeScenario;

	public BattleSharedUI currentCommonUI;
	public ScenarioUnit[] startingUnits = new ScenarioUnit[0];

	[HideInInspector]
	public UserData enemyUser;
	[HideInInspector]
	public List<RtsUnit> allUnits = new List<RtsUnit>();

	public event ScenarioStateChangeHandler OnScenarioStateChange;

	private ScenarioState _state = ScenarioState.Loading;

	public ScenarioState state
	{
		get { return _state; }
		set
		{
			_state = value;
			if (OnScenarioStateChange != null)
			{
				OnScenarioStateChange();
			}
		}
	}

	public RtsUnit AddUnit(RtsUnit prefab, UnitTeam team, Vector2 tile)
	{
		RtsUnit unit = Prefab.AddChild<RtsUnit>(prefab, transform);
		unit.unitTeam = team;
		unit.tileCoordinates = tile;
		allUnits.Add(unit);
		return unit;
	}
}

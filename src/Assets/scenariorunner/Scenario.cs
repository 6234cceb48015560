/*
 * Runs one scenario, the player's base or an attack, as a state machine whose setter raises
 * OnScenarioStateChange. AddUnit spawns units under unitArea with rising ids into allUnits, which
 * the unit counts, the rally target and the end check all scan. While the state is Simulating,
 * Update ends the battle when the player has no armed units, the computer has no living units, or
 * battleTime runs out. It then pays out the loot, levels the player up, shows the spoils and moves
 * to SimulationOver. DoDestroy returns each surviving attacker to its source count and removes the
 * object.
 */
using UnityEngine;
using System.Collections.Generic;

public delegate void ScenarioStateChangeHandler();

// The player's base, or a battle against an enemy's base.
public class Scenario : MonoBehaviour
{
	public static Scenario activeScenario;

	public BattleSharedUI currentCommonUI;
	public CommonBaseComponents currentCommonBaseComponents;
	public Transform unitArea;
	public ItemDropper itemDropper;
	public ScenarioLand land;
	public AntiPlacementIndicator antiPlacementIndicator;
	public float battleTime = 180;
	// the player's base layout
	public ScenarioUnit[] startingUnits = new ScenarioUnit[0];

	[HideInInspector]
	public UserData enemyUser;
	[HideInInspector]
	public UIMovablePanel fromPanel;
	[HideInInspector]
	public WarData warData;
	[HideInInspector]
	public RtsUnit selectedUnit;
	[HideInInspector]
	public bool isDraggingUnit;
	[HideInInspector]
	public bool playerIsAttacking;
	[HideInInspector]
	public List<RtsUnit> allUnits = new List<RtsUnit>();
	[HideInInspector]
	public ResourceDeltaCapture currentDeltaCapture = new ResourceDeltaCapture();

	public event ScenarioStateChangeHandler OnScenarioStateChange;

	private ScenarioState _state = ScenarioState.Loading;
	private List<RallyPoint> _rallyPoints = new List<RallyPoint>();
	private int _nextUnitId = 1;
	private float _simulationTime;

	public ScenarioState state
	{
		get { return _state; }
		set
		{
			_state = value;
			// The event fires on every assignment, even one that leaves the value unchanged, so
			// DoDestroy can fire it twice.
			if (OnScenarioStateChange != null)
			{
				OnScenarioStateChange();
			}
		}
	}

	public bool isSimulating
	{
		get { return _state == ScenarioState.Simulating; }
	}

	// left, top, right, bottom
	public Vector4 expansionDimensions
	{
		get
		{
			GameConstants constants = GameConstants.instance;
			return new Vector4(constants.initialExpansionLeft, constants.initialExpansionTop, constants.initialExpansionRight, constants.initialExpansionBottom);
		}
	}

	public Vector2 expansionSize
	{
		// Width is right minus left and height is bottom minus top; for example, left 2 and right
		// 10 give a width of 8.
		get { return new Vector2(expansionDimensions.z - expansionDimensions.x, expansionDimensions.w - expansionDimensions.y); }
	}

	public ResourceBundle[] deltaResources
	{
		get { return currentDeltaCapture.bundles.ToArray(); }
	}

	public RtsUnit AddUnit(RtsUnit prefab, UnitTeam team, Vector2 tile)
	{
		RtsUnit unit = Prefab.AddChild<RtsUnit>(prefab, unitArea);
		// Ids start at 1 and rise with each call in this scenario; rally points and war tracking
		// match units by this id.
		unit.unitId = _nextUnitId++;
		unit.unitTeam = team;
		unit.tileCoordinates = tile;
		unit.Initialize(this);
		allUnits.Add(unit);
		return unit;
	}

	// a battle whose enemy has loaded: troops may be deployed
	public void OnBattleLoaded()
	{
		land.scenario = this;
		land.UpdateScenarioGroundSize();
		antiPlacementIndicator.Initialize(this);
		currentCommonUI.unitSourceManager.Show();
		if (TutorialManager.HasCompletedTutorial)
		{
			// the tutorial shows the start button itself
			Rendering.Show(currentCommonUI.startButton.transform);
		}
		state = ScenarioState.BattlePrep;
	}

	public bool HasBeenActedUpon()
	{
		// The base, an exit or a win counts as not acted upon. An attack counts when it is
		// simulating, is finished, or has any living player unit, armed or not.
		if (!playerIsAttacking || _state == ScenarioState.Exiting || _state == ScenarioState.Victory)
		{
			return false;
		}
		return _state == ScenarioState.Simulating || _state == ScenarioState.SimulationOver || GetLivingUnitCount(UnitTeam.Player, false) > 0;
	}

	public int GetLivingArmedUnitCount(UnitTeam team)
	{
		return GetLivingUnitCount(team, true);
	}

	int GetLivingUnitCount(UnitTeam team, bool armedOnly)
	{
		int count = 0;
		foreach (RtsUnit unit in allUnits)
		{
			if (unit.unitTeam == team && unit.isAlive && (!armedOnly || unit.projectile != null))
			{
				count++;
			}
		}
		return count;
	}

	// the player's troops go for this unit first
	public void AddRallyPoint(int unitId)
	{
		RallyPoint rallyPoint = new RallyPoint();
		rallyPoint.unitId = unitId;
		_rallyPoints.Add(rallyPoint);
	}

	public RtsUnit rallyTarget
	{
		get
		{
			// Rally points are tried in the order they were added, so the target passes to the
			// next point once a unit dies.
			foreach (RallyPoint rallyPoint in _rallyPoints)
			{
				foreach (RtsUnit unit in allUnits)
				{
					if (unit.unitId == rallyPoint.unitId && unit.isAlive)
					{
						return unit;
					}
				}
			}
			return null;
		}
	}

	void Update()
	{
		if (_state != ScenarioState.Simulating)
		{
			return;
		}

		_simulationTime += Time.deltaTime;
		// With battleTime 180, the battle ends on the first frame at or past 180 seconds, even if
		// both sides still stand.
		if (GetLivingArmedUnitCount(UnitTeam.Player) == 0 || GetLivingUnitCount(UnitTeam.Computer, false) == 0 || _simulationTime >= battleTime)
		{
			// the loot is the player's
			foreach (ResourceBundle loot in deltaResources)
			{
				loot.resource.availableCountCapped += loot.constant;
			}
			// the player levels up with the xp that the level curve asks, as far as the curve goes
			Resource level = PrefabReference.GetReference<Resource>("Resource/Level");
			ResourceComplex nextLevelXp = PrefabReference.GetReference<ResourceComplex>("Resource/CalcNextLevelXp");
			// nextLevelXp.availableCount is read again on each pass, and the loop stops at the
			// curve's length; a curve of 10 entries stops at level 10.
			while (level.availableCount < nextLevelXp.resourcesAdditive[0].manualProgression.Length
				&& PrefabReference.GetReference<Resource>("Resource/Xp").availableCount >= nextLevelXp.availableCount)
			{
				level.availableCount += 1;
			}
			currentCommonUI.spoilsDisplay.resources = deltaResources;
			currentCommonUI.spoilsDisplay.Initialize();
			Rendering.Show(currentCommonUI.spoilsGameobject.transform);
			state = ScenarioState.SimulationOver;
		}
	}

	// leaves the scenario: the troops still standing come home
	public void DoDestroy()
	{
		state = ScenarioState.Exiting;
		// Victory is set only during an attack with no living computer unit left, and it turns
		// HasBeenActedUpon false.
		if (playerIsAttacking && GetLivingUnitCount(UnitTeam.Computer, false) == 0)
		{
			state = ScenarioState.Victory;
		}
		foreach (RtsUnit unit in allUnits)
		{
			if (playerIsAttacking && unit.unitTeam == UnitTeam.Player && unit.isAlive)
			{
				// Undoes the placedCount increment that EndDrag made for this surviving troop.
				unit.sourceResource.placedCount -= 1;
			}
		}
		allUnits.Clear();
		// Clears the static only while it still refers to this scenario.
		if (activeScenario == this)
		{
			activeScenario = null;
		}
		Prefab.Destroy(gameObject);
	}
}

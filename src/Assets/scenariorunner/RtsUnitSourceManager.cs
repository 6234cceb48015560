using UnityEngine;

// The troop bar: each offensive unit and how many are left to place; troops are dragged from it onto the land.
public class RtsUnitSourceManager : MonoBehaviour
{
	public static RtsUnitSourceManager instance;

	public UnitList unitList;
	public Scenario scenario;

	private bool _isShown;
	private RtsUnit _draggedPrefab;
	private RtsUnit _draggedUnit;

	void Awake()
	{
		instance = this;
	}

	// training may complete while the bar shows
	void Update()
	{
		// The labels are rebuilt every frame while the bar shows.
		if (_isShown)
		{
			Refresh();
		}
	}

	public void Show()
	{
		_isShown = true;
		Refresh();
	}

	public void Hide()
	{
		_isShown = false;
		Rendering.Hide(transform);
	}

	public void Refresh()
	{
		// Destroyed immediately, so the new labels never sit beside the old ones within the frame.
		transform.DestroyChildrenImmediate();
		foreach (RtsUnit unit in unitList.unitList)
		{
			UILabel label = Prefab.NewComponent<UILabel>(unit.sourceResource.resourceName, transform);
			label.text = unit.sourceResource.resourceName + ": " + Mathf.RoundToInt(unit.sourceResource.availableToPlaceCount);
		}
		if (_isShown)
		{
			Rendering.Show(transform);
		}
		else
		{
			Rendering.Hide(transform);
		}
	}

	// takes a troop of that name from the bar; false when none is left to place
	public bool BeginDrag(string unitName)
	{
		foreach (RtsUnit unit in unitList.unitList)
		{
			// Needs at least one whole troop left to place.
			if (unit.sourceResource.resourceName == unitName && unit.sourceResource.availableToPlaceCount >= 1)
			{
				_draggedPrefab = unit;
				// This preview is not in allUnits and has no unitId.
				_draggedUnit = Prefab.AddChild<RtsUnit>(unit, scenario.unitArea);
				_draggedUnit.Initialize(scenario);
				// The tutorial reads this flag to count the troop in hand as not yet placed.
				scenario.isDraggingUnit = true;
				return true;
			}
		}
		return false;
	}

	// places the dragged troop on that tile, when it is valid there
	public bool EndDrag(Vector2 tile)
	{
		// Needs a BeginDrag that returned true.
		_draggedUnit.tileCoordinates = tile;
		bool isValid = _draggedUnit.IsOverValidPosition()
			&& (scenario.state == ScenarioState.BattlePrep || scenario.isSimulating);
		// The preview always goes. A valid drop adds a new unit in its place.
		_draggedUnit.DoDestroy();
		scenario.isDraggingUnit = false;
		if (isValid)
		{
			scenario.AddUnit(_draggedPrefab, UnitTeam.Player, tile);
			_draggedPrefab.sourceResource.placedCount += 1;
		}
		Refresh();
		return isValid;
	}
}

using UnityEngine;

/// <summary>
/// This class indicates used to indicate areas occupied by the enemy, so players can
/// tell where they cant build barriers and towers.
/// </summary>
public class AntiPlacementIndicator : MonoBehaviour 
{
    protected bool scenarioNeedsScan = true;
    public Scenario scenario;
    public Vector2 placementScanSize;


	protected RtsUnit _placementTestUnit;
	
	protected RtsUnit placementTestUnit
    {
		get
		{
	        if(_placementTestUnit == null)
	        {
				RtsUnit unitPrefab = PrefabReference.GetReference<RtsUnit>("RtsUnit/Footman");
	            _placementTestUnit = Prefab.AddChild<RtsUnit>(unitPrefab, scenario.unitArea);
	            _placementTestUnit.scenario = scenario;
	            _placementTestUnit.DoFullRepair();
	            _placementTestUnit.State = UnitState.PlacementTest;
	            _placementTestUnit.Initialize(scenario);

	            // Hide the unit behavior/graphics
	            _placementTestUnit.currentSkin.gameObject.SetActiveRecursively(false);
	        }		
			return _placementTestUnit;
		}
	}
	
    protected GameObject placementIndicatorsRoot;

    /// <summary>
    /// Must call this function before making this class usable
    /// </summary>
    public void Initialize(Scenario s)
    {
        scenario = s;

        scenario.OnScenarioStateChange += OnScenarioStateChange;

        placementIndicatorsRoot = Prefab.NewGameObject("PlacementIndicators", this.transform);
    }

    private int _unitsLastScan = 0;
    void Update()
    {
        if(scenario == null) {
            return;
        }

        ScanScenario();
    }

    /// <summary>
    /// Test to see if a tower can be placed at a specific position
    /// </summary>
    /// <param name="x">
    /// A <see cref="System.Single"/>
    /// </param>
    /// <param name="y">
    /// A <see cref="System.Single"/>
    /// </param>
    /// <returns>
    /// A <see cref="System.Boolean"/> whether or not a tower can be placed here
    /// </returns>
    private bool CanPlaceAtPosition(float x, float y)
    {
        // This moves the shared test unit as a side effect.
        placementTestUnit.tileCoordinates = new Vector2(x, y);

        return placementTestUnit.IsOverValidPosition();
    }


    private void OnScenarioStateChange()
    {
        switch (scenario.state)
        {
            case ScenarioState.InProgress:
                ScanScenario();
                break;
            // Any state other than InProgress clears the indicators and disables the component,
            // which stops the scans in Update.
            default:
                RemoveAllIndicators();
                this.enabled = false;
                break;

        }
    }
    
    private void RemoveAllIndicators()
    {
        placementIndicatorsRoot.transform.DestroyChildrenImmediate();
    }


    private void ScanScenario()
    {
        int unitsLockedIn = scenario.GetLivingArmedUnitCount(UnitTeam.Computer);
        // A rescan happens only when the count of living armed computer units changes or
        // scenarioNeedsScan is set.
        if (_unitsLastScan == unitsLockedIn && !scenarioNeedsScan)
        {
            // no change to occupation, don't update.
            return;
        }


        // The scan area is four times the expansion size, centred on the origin. For example, an
        // expansion size of (5, 3) gives 20 by 12, so x runs from -10 to 10 and y from -6 to 6,
        // one tile at a time.
        placementScanSize = scenario.expansionSize * 4f;

        float minx = -1f * placementScanSize.x / 2f;
        float maxx = placementScanSize.x / 2f;
        float miny = -1f * placementScanSize.y / 2f;
        float maxy = placementScanSize.y / 2f;


        // Old indicators are cleared first so repeated scans do not stack duplicates.
        RemoveAllIndicators();
        //go through our plots
        for (float i = minx; i <= maxx; i++)
        {
            for (float j = miny; j <= maxy; j++)
            {

                if (!CanPlaceAtPosition(i, j))
                {
                    //spawn an indicator for this spot
                    FUISprite placementIndicator = Prefab.NewComponent<FUISprite>("AntiPlacementArea" + i + "x" + j, this.placementIndicatorsRoot.transform);
                    placementIndicator.spriteName = "white_pixel";
                    placementIndicator.color = new Color(0f, 0f, 0f, 0.15f);

                    // The indicator takes the test unit's local position, which CanPlaceAtPosition
                    // has just moved to this tile.
                    Vector3 pos = placementTestUnit.transform.localPosition;
                    pos.z = 0.1f;

                    placementIndicator.transform.localPosition = pos;
                    placementIndicator.transform.localScale = new Vector3(48.5f, 48.5f, 1f);

                }
            }
        }


        // The test unit is destroyed after every scan so it does not stay in the unit area; the
        // next access to placementTestUnit builds a fresh one.
        placementTestUnit.DoDestroy();
        _placementTestUnit = null;

        _unitsLastScan = unitsLockedIn;
        scenarioNeedsScan = false;
    }
}

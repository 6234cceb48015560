/*
 * Runs the tutorial step where the player attacks back. Enter resets the flags, loads the
 * "tutorial_attack" scenario and subscribes to its state changes. Reaching BattlePrep restricts
 * troop placement to one grid block, fixes the camera and points an arrow at that block. Execute
 * is held back until then; it watches the count of footmen left to place, moves the player from
 * deploying to setting a rally point on the archer tower, then to pressing start, and sends each
 * stat once through its matching Sent flag. Clicks on units arrive through OnUnitClicked, and the
 * continue button moves the tutorial to Step5_UpgradeFootmen.
 */
using UnityEngine;
using JsonFx.Json;

public class Step4_AttackBackState : TutorialStateBase
{
    /// <summary>
    /// Set only by OnScenarioLoaded, so Execute does nothing until the scenario has reached
    /// BattlePrep.
    /// </summary>
    private bool isScenarioLoaded;
    private bool rallyPointSet;
    private bool startButtonShown;
    private bool isAttackOver;

    // stats
    bool deployedFirstTroopStatSent;
    /// <summary>
    /// Each Sent flag makes its StatsManager call happen once per Enter, even though the condition
    /// behind it stays true on later Execute calls.
    /// </summary>
    bool deployedAllTroopsStatSent;
    bool rallyPointSetStatSent;

    /// <summary>
    /// Baseline for spotting the first deployment. Enter overwrites this starting value with the
    /// live remainingUnitsToDeploy.
    /// </summary>
    private int totalTroopsToDeploy = 7;

    // placement anti-area
    private TutorialAntiPlacementArea antiPlacementArea;

    // highlights
    private TutorialArrow towerHighlightArrowUI;
    private TutorialArrow troopDropAreaArrowUI;
    private TutorialArrow startButtonArrowUI;

    public Step4_AttackBackState()
    {
    }

    public override void Enter()
    {
        Debug.Log("Enter Step4_AttackBackState");

        // init stats flags
        deployedFirstTroopStatSent = false;
        deployedAllTroopsStatSent = false;
        rallyPointSetStatSent = false;

        // init vars
        isScenarioLoaded = false;
        rallyPointSet = false;
        startButtonShown = false;
        isAttackOver = false;
        // With a baseline of 7, placing one footman drops remainingUnitsToDeploy to 6, and 6 < 7
        // sends the first-troop stat.
        totalTroopsToDeploy = remainingUnitsToDeploy;

        // destroy current highlights and anti areas
        RemoveAntiPlacementArea();
        RemoveTowerHighlightArrow();
        RemoveTroopDropAreaHighlight();
        RemoveStartButtonHighlight();

        // load scenario
        scenario = ScenarioFactory.AttackNamedScenario("tutorial_attack");
        // The BattlePrep branch of this handler calls OnScenarioLoaded, which is what releases the
        // guard at the top of Execute.
        scenario.OnScenarioStateChange += OnScenarioStateChange;
    }

    public override void Exit()
    {
        Debug.Log("Exit Step4_AttackBackState");

        // Detaching here stops later scenario state changes from calling into this state after it
        // has been left.
        scenario.OnScenarioStateChange -= OnScenarioStateChange;

        StatsManager.OnTutorialFinishedAttackBack();

        RemoveAntiPlacementArea();
        RemoveTowerHighlightArrow();
        RemoveTroopDropAreaHighlight();
        RemoveStartButtonHighlight();
    }

    public override void Execute()
    {
        // This guard also protects HighlightTowerToTarget, which writes to antiPlacementArea. That
        // object only exists after OnScenarioLoaded.
        if (!isScenarioLoaded)
        {
            return;
        }

        if ((remainingUnitsToDeploy < totalTroopsToDeploy) && !deployedFirstTroopStatSent)
        {
            deployedFirstTroopStatSent = true;
            StatsManager.OnTutorialDeployedFirstTroop(tutorialManager.stateElapsedTime);
        }

        // This block runs on every Execute call until a rally point is set, so the message is
        // shown again each time. HighlightTowerToTarget creates its arrow only once.
        if ((remainingUnitsToDeploy == 0) && !rallyPointSet)
        {
            HighlightTowerToTarget();
            tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialSetRallyPoint"), true);
            if (!deployedAllTroopsStatSent)
            {
                deployedAllTroopsStatSent = true;
                StatsManager.OnTutorialDeployedAllTroops(tutorialManager.stateElapsedTime);
            }
        }

        // Also covers the case where the tower arrow is still present on a call after the click,
        // before ShowStartBattleButton removes it.
        if (rallyPointSet)
        {
            RemoveTowerHighlightArrow();
        }

        if (rallyPointSet && !startButtonShown)
        {
            ShowStartBattleButton();
        }

        // Once the simulation is over, the message is shown again on every call.
        if (isAttackOver)
        {
            tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialAttackOver"), true);
        }

        if (rallyPointSet && !rallyPointSetStatSent)
        {
            rallyPointSetStatSent = true;
            StatsManager.OnTutorialSetRallyPoint(tutorialManager.stateElapsedTime);
        }
    }

    public Resource footmanResource
    {
        get
        {
            return PrefabReference.GetReference<Resource>("Resource/Footman");
        }
    }

    /// <summary>
    /// The live count rounded to an int, plus one while a unit is held. Example: the last footman
    /// is being dragged and availableToPlaceCount is already 0, so this returns 1 and the "all
    /// deployed" prompt waits until the unit is dropped.
    /// </summary>
    public int remainingUnitsToDeploy
    {
        get
        {
            int futureUnitsToPlayCount =
                Mathf.RoundToInt((float)footmanResource.availableToPlaceCount);

            if (scenario.isDraggingUnit)
            {
                // count the unit that is currently being dragged as not yet deployed
                futureUnitsToPlayCount = futureUnitsToPlayCount + 1;
            }

            return futureUnitsToPlayCount;
        }
    }

    /// <summary>
    /// The component is added to the scenario's own GameObject. The allowed cells must be assigned
    /// before Initialize is called.
    /// </summary>
    private void InitAntiPlacementArea()
    {
        antiPlacementArea = scenario.gameObject.AddComponent<TutorialAntiPlacementArea>();
        // Twelve allowed cells: x from -4 to -2 and y from 0 to 3. The troop drop arrow at (-3, 3)
        // points into this block.
        antiPlacementArea.allowedPlacementAreas = new Vector2[] {
            new Vector2(-4,  3),
            new Vector2(-4,  2),
            new Vector2(-4,  1),
            new Vector2(-4,  0),
            new Vector2(-3,  3),
            new Vector2(-3,  2),
            new Vector2(-3,  1),
            new Vector2(-3,  0),
            new Vector2(-2,  3),
            new Vector2(-2,  2),
            new Vector2(-2,  1),
            new Vector2(-2,  0)
        };
        antiPlacementArea.Initialize(scenario);
    }

    private void OnScenarioLoaded()
    {
        isScenarioLoaded = true;

        InitAntiPlacementArea();

        // unlock the unit drag UI
        scenario.currentCommonUI.unitSourceManager.Show();

        // set camera for battle prep mode
        scenario.currentCommonBaseComponents.battleCamera.orthographicSize = 0.95f;
        scenario.currentCommonBaseComponents.battleCamera.transform.localPosition = new Vector3(0f, 75f, 0f);
        scenario.currentCommonBaseComponents.battleCameraDrag.GetComponent<UIDragPinchZoomCamera>().enabled = false;

        // hide all battle UI
        scenario.currentCommonUI.HideBottomUIButtons();

        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialPlaceTroops"), true);

        HighlightTroopDropArea();
    }

    private void OnScenarioStateChange()
    {
        switch (scenario.state)
        {
            // Any other scenario state is ignored here.
            case ScenarioState.BattlePrep:
                OnScenarioLoaded();
                break;

            case ScenarioState.Simulating:
                RemoveStartButtonHighlight();
                tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialWatchAttackBack"), true);
                break;

            case ScenarioState.SimulationOver:
                isAttackOver = true;
                ShowSpoilsDialog();
                break;
        }
    }

    private void ShowSpoilsDialog()
    {
        ResourceListDisplay spoilsDisplay = scenario.currentCommonUI.spoilsDisplay;
        // The spoils list is filled from the scenario's resource deltas before Initialize, and
        // only then shown.
        spoilsDisplay.resources = scenario.deltaResources;
        spoilsDisplay.Initialize();

        Rendering.Show(spoilsDisplay.transform);
        Rendering.Show(scenario.currentCommonUI.spoilsGameobject.transform);
    }

    /// <summary>
    /// Sets startButtonShown first, so the check in Execute calls this only once.
    /// </summary>
    private void ShowStartBattleButton()
    {
        startButtonShown = true;
        HighlightStartButton();
        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialStartBattle"), true);
        Rendering.Show(scenario.currentCommonUI.startButton.transform);
        Rendering.Show(scenario.currentCommonUI.lowerButtonBackground.transform);
    }

    /// <summary>
    /// During the simulation, every click on a live computer unit adds a rally point, and this can
    /// repeat. Before it, only the archer tower is accepted, and only once. It also needs the tower
    /// arrow to exist, which happens only after all troops are placed.
    /// </summary>
    public void OnUnitClicked(RtsUnit unit)
    {
        if (scenario.isSimulating)
        {
            if (unit.unitTeam == UnitTeam.Computer && unit.isAlive)
            {
                scenario.AddRallyPoint(unit.unitId);
            }
        }
        else if (towerHighlightArrowUI != null
        && !rallyPointSet
        && unit.unitProperties.unitType == UnitType.ArcherTower)
        {
            scenario.AddRallyPoint(unit.unitId);
            rallyPointSet = true;
        }
    }

    public void OnContinueButtonClick()
    {
        State = TutorialState.Step5_UpgradeFootmen;
    }

    /// <summary>
    /// Clears the other two highlights and the placement restriction, so the placement rules end
    /// once the start button appears. The null check keeps a second arrow from being created.
    /// </summary>
    private void HighlightStartButton()
    {
        RemoveTroopDropAreaHighlight();
        RemoveTowerHighlightArrow();
        RemoveAntiPlacementArea();

        if (startButtonArrowUI != null)
            return;

        startButtonArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/StartBattleButtonHighlight", tutorialManager.uiRootTransform);
    }

    /// <summary>
    /// The field is reset to null so the matching Highlight method can create a new arrow later.
    /// </summary>
    private void RemoveStartButtonHighlight()
    {
        if (startButtonArrowUI == null)
            return;

        Prefab.Destroy(startButtonArrowUI.gameObject);
        startButtonArrowUI = null;
    }

    private void HighlightTroopDropArea()
    {
        if (troopDropAreaArrowUI != null)
            return;

        troopDropAreaArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/BouncingArrowNoAnchor", tutorialManager.uiRootTransform);
        troopDropAreaArrowUI.MoveToGridPosition(-3, 3);
    }

    private void RemoveTroopDropAreaHighlight()
    {
        if (troopDropAreaArrowUI == null)
            return;

        Prefab.Destroy(troopDropAreaArrowUI.gameObject);
        troopDropAreaArrowUI = null;
    }

    /// <summary>
    /// The troop drop arrow is removed on every call. Only the first call swaps the allowed cells
    /// and creates the tower arrow, because later calls find towerHighlightArrowUI already set.
    /// </summary>
    private void HighlightTowerToTarget()
    {
        RemoveTroopDropAreaHighlight();

        if (towerHighlightArrowUI != null)
            return;

        Debug.Log("Rescanning scenario ...");
        // Replaces the twelve deploy cells with four cells at x 3–4 and y 1–2, around the tower
        // arrow placed at (3.75, 2).
        antiPlacementArea.allowedPlacementAreas = new Vector2[] {
            new Vector2(3,  1),
            new Vector2(3,  2),
            new Vector2(4,  1),
            new Vector2(4,  2)
        };
        // Flags the existing area after its list has been replaced, instead of calling Initialize
        // again.
        antiPlacementArea.rescanScenario = true;

        towerHighlightArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/BouncingArrowNoAnchor", tutorialManager.uiRootTransform);
        towerHighlightArrowUI.MoveToGridPosition(3.75f, 2f);
    }

    private void RemoveTowerHighlightArrow()
    {
        if (towerHighlightArrowUI == null)
            return;

        Prefab.Destroy(towerHighlightArrowUI.gameObject);
        towerHighlightArrowUI = null;
    }

    /// <summary>
    /// Destroying the component removes only the TutorialAntiPlacementArea from the scenario's
    /// GameObject, not the object itself.
    /// </summary>
    private void RemoveAntiPlacementArea()
    {
        if (antiPlacementArea != null)
        {
            GameObject.Destroy(antiPlacementArea);
        }
        antiPlacementArea = null;
    }
}

/*
 * Leads the player through upgrading the farm in the scenario the previous step left loaded. Enter
 * points an arrow at the farm and hides the bottom buttons except army. Execute moves the arrow to
 * the upgrade button once a farm is selected. It prompts for a speedup once the farm reports it is
 * upgrading. It goes to Step7_TrainUpgradedTroops when the farm's FoodProduction level is above 0.
 * Exit removes the arrows and closes and hides the upgrade display.
 */
using UnityEngine;

public class Step6_UpgradeFarmState : TutorialStateBase
{
    private TutorialArrow highlightFarmArrowUI;
    private bool isUpgradeFarmButtonHighlighted;
    private TutorialArrow highlightFarmUpgradeArrowUI;
    private bool wasFarmSelected;
    private bool isFarmUpgradeSpeedupHighlighted;
    private TutorialArrow highlightFarmUpgradeSpeedupArrowUI;

    private RtsUnit _farmUnit;

    public Step6_UpgradeFarmState()
	{

	}

	public override void Enter()
	{
		Debug.Log("Step6_UpgradeFarm::Enter");

		SyncingDialog.Hide();

        tutorialManager.ShowTutorialMessage(
            Locale.GetString("tutorialUpgradeFarm",
            "Let's upgrade your farm so you can have a larger Army"),
        true);

        HighlightFarm();

        // as step 5 leaves them, also after a restart
        Rendering.Hide(scenario.currentCommonUI.buildingsButton.transform);
        Rendering.Hide(scenario.currentCommonUI.mapButton.transform);
        Rendering.Hide(scenario.currentCommonUI.optionsButton.transform);

        isUpgradeFarmButtonHighlighted = false;
    }

    public override void Exit()
    {
        Debug.Log("Step6_UpgradeFarm::Exit");

        StatsManager.OnTutorialUpgradedFarm();

        if (highlightFarmArrowUI != null)
            Prefab.Destroy(highlightFarmArrowUI.gameObject);

        if (highlightFarmUpgradeArrowUI != null)
            Prefab.Destroy(highlightFarmUpgradeArrowUI.gameObject);

        if (highlightFarmUpgradeSpeedupArrowUI != null)
            Prefab.Destroy(highlightFarmUpgradeSpeedupArrowUI.gameObject);

        scenario.currentCommonUI.upgradeDisplayManager.Close();
        scenario.currentCommonUI.upgradeDisplayManager.Cleanup();
        Rendering.Hide(scenario.currentCommonUI.upgradeDisplayManager.transform);
    }

    public override void Execute()
    {
        if (isFarmSelected && !isUpgradeFarmButtonHighlighted)
        {
            HighlightFarmUpgradeButton();
        }

        // wasFarmSelected latches on the first selection, so the speedup prompt still appears
        // after the player deselects the farm.
        if (wasFarmSelected && wasFarmUpgradeStarted && !isFarmUpgradeSpeedupHighlighted)
        {
            HighlightFarmUpgradeSpeedup();
        }

        // This check has no other gate, so a farm that already has a FoodProduction level ends the
        // step at once.
        if (wasFarmUpgradeCompleted)
        {
            State = TutorialState.Step7_TrainUpgradedTroops;
        }
    }

    private void HighlightFarm()
    {
        highlightFarmArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/BouncingArrowNoAnchor", tutorialManager.uiRootTransform);
        highlightFarmArrowUI.MoveToGridPosition(-3, 1.5f);
    }

    private bool isFarmSelected
    {
        get
        {
            return scenario.selectedUnit != null && scenario.selectedUnit.unitProperties.unitType == UnitType.Farm;
        }
    }

    private bool wasFarmUpgradeStarted
    {
        get
        {
            return farmUnit.isUpgrading;
        }
    }

    private bool wasFarmUpgradeCompleted
    {
        get
        {
            return farmUnit.upgradeComponent.GetCurrentUpgradeLevel(UpgradeType.FoodProduction) > 0;
        }
    }

    /// <summary>
    /// Cached lookup. The loop has no break, so with several farms the last one in allUnits is
    /// kept. If none is found, the field stays null and the scan runs again on the next access.
    /// </summary>
    private RtsUnit farmUnit
    {
        get
        {
            if (_farmUnit == null)
            {
                foreach (RtsUnit unit in scenario.allUnits)
                {
                    if (unit.unitProperties.unitType == UnitType.Farm)
                    {
                        _farmUnit = unit;
                    }
                }
            }
            return _farmUnit;
        }
    }

    /// <summary>
    /// Sets both flags, so Execute calls this only once and the speedup check can start.
    /// </summary>
    private void HighlightFarmUpgradeButton()
    {
        if (highlightFarmArrowUI != null)
        {
            Prefab.Destroy(highlightFarmArrowUI.gameObject);
        }

        wasFarmSelected = true;
        isUpgradeFarmButtonHighlighted = true;
        highlightFarmUpgradeArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/UpgradeFarmButtonHighlight", tutorialManager.uiRootTransform);
    }

    /// <summary>
    /// isFarmUpgradeSpeedupHighlighted keeps this to a single call. The message and arrow are
    /// created once.
    /// </summary>
    private void HighlightFarmUpgradeSpeedup()
    {
        if (highlightFarmUpgradeArrowUI != null)
            Prefab.Destroy(highlightFarmUpgradeArrowUI.gameObject);

        tutorialManager.ShowTutorialMessage(Locale.GetString("tutorialSpeedupFarmUpgrade"), true);

        isFarmUpgradeSpeedupHighlighted = true;
        highlightFarmUpgradeSpeedupArrowUI = PrefabReference.GetInstance<TutorialArrow>("Tutorial/SpeedupUnitUpgradeHighlight", tutorialManager.uiRootTransform);
    }
}
